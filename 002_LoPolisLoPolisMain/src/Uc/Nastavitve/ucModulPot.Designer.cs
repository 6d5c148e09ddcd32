namespace LoPolis.LoPolisMain.Uc.Nastavitve
{
    partial class ucModulPot
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tbPot = new System.Windows.Forms.TextBox();
            this.bShrani = new System.Windows.Forms.Button();
            this.gbModulPot = new System.Windows.Forms.GroupBox();
            this.lDatoteka = new System.Windows.Forms.Label();
            this.bDatoteka = new System.Windows.Forms.Button();
            this.ofd = new System.Windows.Forms.OpenFileDialog();
            this.gbModulPot.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbPot
            // 
            this.tbPot.Location = new System.Drawing.Point(10, 46);
            this.tbPot.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.tbPot.Name = "tbPot";
            this.tbPot.Size = new System.Drawing.Size(280, 20);
            this.tbPot.TabIndex = 1;
            // 
            // bShrani
            // 
            this.bShrani.Image = global::LoPolis.LoPolisMain.Properties.Resources.potrdi_izberi;
            this.bShrani.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.bShrani.Location = new System.Drawing.Point(10, 76);
            this.bShrani.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.bShrani.Name = "bShrani";
            this.bShrani.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.bShrani.Size = new System.Drawing.Size(75, 23);
            this.bShrani.TabIndex = 2;
            this.bShrani.Text = "shrani";
            this.bShrani.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bShrani.UseVisualStyleBackColor = true;
            this.bShrani.Click += new System.EventHandler(this.bShrani_Click);
            // 
            // gbModulPot
            // 
            this.gbModulPot.Controls.Add(this.lDatoteka);
            this.gbModulPot.Controls.Add(this.tbPot);
            this.gbModulPot.Controls.Add(this.bDatoteka);
            this.gbModulPot.Controls.Add(this.bShrani);
            this.gbModulPot.Location = new System.Drawing.Point(10, 10);
            this.gbModulPot.Margin = new System.Windows.Forms.Padding(10);
            this.gbModulPot.Name = "gbModulPot";
            this.gbModulPot.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.gbModulPot.Size = new System.Drawing.Size(300, 109);
            this.gbModulPot.TabIndex = 101;
            this.gbModulPot.TabStop = false;
            this.gbModulPot.Text = "Pot do zagonske datoteke modula:";
            // 
            // lDatoteka
            // 
            this.lDatoteka.AutoSize = true;
            this.lDatoteka.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lDatoteka.Location = new System.Drawing.Point(10, 23);
            this.lDatoteka.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.lDatoteka.Name = "lDatoteka";
            this.lDatoteka.Size = new System.Drawing.Size(57, 13);
            this.lDatoteka.TabIndex = 100;
            this.lDatoteka.Text = "datoteka";
            // 
            // bDatoteka
            // 
            this.bDatoteka.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.bDatoteka.Location = new System.Drawing.Point(190, 76);
            this.bDatoteka.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.bDatoteka.Name = "bDatoteka";
            this.bDatoteka.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.bDatoteka.Size = new System.Drawing.Size(100, 23);
            this.bDatoteka.TabIndex = 2;
            this.bDatoteka.Text = "izberi datoteko";
            this.bDatoteka.UseVisualStyleBackColor = true;
            this.bDatoteka.Click += new System.EventHandler(this.bDatoteka_Click);
            // 
            // ofd
            // 
            this.ofd.Filter = "EXE files|*.exe";
            this.ofd.Title = "Izberite datoteko za zagon modula";
            // 
            // ucModulPot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbModulPot);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucModulPot";
            this.Size = new System.Drawing.Size(320, 129);
            this.Load += new System.EventHandler(this.ucModulPot_Load);
            this.gbModulPot.ResumeLayout(false);
            this.gbModulPot.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TextBox tbPot;
        private System.Windows.Forms.Button bShrani;
        private System.Windows.Forms.GroupBox gbModulPot;
        private System.Windows.Forms.OpenFileDialog ofd;
        private System.Windows.Forms.Label lDatoteka;
        private System.Windows.Forms.Button bDatoteka;
    }
}
