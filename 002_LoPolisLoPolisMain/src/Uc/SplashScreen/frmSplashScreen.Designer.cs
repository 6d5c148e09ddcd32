namespace LoPolis.LoPolisMain.Uc.SplashScreen
{
    partial class frmSplashScreen
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSplashScreen));
            this.lStatus1 = new System.Windows.Forms.Label();
            this.lStatus2 = new System.Windows.Forms.Label();
            this.prgbrStatus = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lStatus1
            // 
            this.lStatus1.BackColor = System.Drawing.Color.White;
            this.lStatus1.Location = new System.Drawing.Point(25, 283);
            this.lStatus1.Name = "lStatus1";
            this.lStatus1.Size = new System.Drawing.Size(317, 19);
            this.lStatus1.TabIndex = 0;
            this.lStatus1.Text = "lStatus1";
            this.lStatus1.Visible = false;
            // 
            // lStatus2
            // 
            this.lStatus2.BackColor = System.Drawing.Color.White;
            this.lStatus2.Location = new System.Drawing.Point(25, 302);
            this.lStatus2.Name = "lStatus2";
            this.lStatus2.Size = new System.Drawing.Size(317, 19);
            this.lStatus2.TabIndex = 0;
            this.lStatus2.Text = "lStatus2";
            this.lStatus2.Visible = false;
            // 
            // prgbrStatus
            // 

            this.prgbrStatus.BackColor = System.Drawing.Color.WhiteSmoke;
            this.prgbrStatus.ForeColor = System.Drawing.Color.LightSteelBlue;

            this.prgbrStatus.Location = new System.Drawing.Point(28, 324);
            this.prgbrStatus.Name = "prgbrStatus";
            this.prgbrStatus.Size = new System.Drawing.Size(314, 23);
            this.prgbrStatus.TabIndex = 1;
            this.prgbrStatus.Visible = false;
            // 
            // frmSplashScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.BackgroundImage =  LoPolisMain.Properties.Resources.SplashScreen;
            
            this.ClientSize = new System.Drawing.Size(379, 380);
            this.ControlBox = false;
            this.Controls.Add(this.prgbrStatus);
            this.Controls.Add(this.lStatus2);
            this.Controls.Add(this.lStatus1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon ) resources.GetObject("$this.Icon"));
            this.Name = "frmSplashScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PELRIMEX Logos";

          this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ProgressBar prgbrStatus;
        private System.Windows.Forms.Label lStatus1;
        public System.Windows.Forms.Label lStatus2;




    }
}
