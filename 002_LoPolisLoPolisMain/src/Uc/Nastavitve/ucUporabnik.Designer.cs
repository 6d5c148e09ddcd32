namespace LoPolis.LoPolisMain.Uc.Nastavitve
{
    partial class ucUporabnik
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
            this.ucGeslo = new LoPolis.LoPolisMain.Uc.Geslo.ucGeslo();
            this.SuspendLayout();
            // 
            // ucGeslo
            // 
            this.ucGeslo.AutoSize = true;
            this.ucGeslo.Location = new System.Drawing.Point(10, 10);
            this.ucGeslo.Margin = new System.Windows.Forms.Padding(10);
            this.ucGeslo.Name = "ucGeslo";
            this.ucGeslo.ShowButtonClose = false;
            this.ucGeslo.Size = new System.Drawing.Size(286, 200);
            this.ucGeslo.TabIndex = 0;
            // 
            // ucUporabnik
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ucGeslo);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucUporabnik";
            this.Size = new System.Drawing.Size(320, 278);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private LoPolis.LoPolisMain.Uc.Geslo.ucGeslo ucGeslo;
    }
}
