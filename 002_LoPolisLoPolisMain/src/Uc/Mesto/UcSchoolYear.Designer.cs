namespace LoPolis.LoPolisMain.Uc.Mesto
{
    partial class UcSchoolYear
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.tsbDown = new System.Windows.Forms.ToolStripButton();
            this.tslSolskoLeto = new System.Windows.Forms.ToolStripLabel();
            this.tsbUp = new System.Windows.Forms.ToolStripButton();
            this.tsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsMain
            // 
            this.tsMain.AutoSize = false;
            this.tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbDown,
            this.tslSolskoLeto,
            this.tsbUp});
            this.tsMain.Location = new System.Drawing.Point(0, 0);
            this.tsMain.Name = "tsMain";
            this.tsMain.Size = new System.Drawing.Size(96, 39);
            this.tsMain.TabIndex = 1;
            // 
            // tsbDown
            // 
            this.tsbDown.AutoSize = false;
            this.tsbDown.AutoToolTip = false;
            this.tsbDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDown.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tsbDown.Image = global::LoPolis.LoPolisMain.Properties.Resources.previous;
            this.tsbDown.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tsbDown.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDown.Name = "tsbDown";
            this.tsbDown.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.tsbDown.Size = new System.Drawing.Size(24, 36);
            this.tsbDown.Click += new System.EventHandler(this.tsbDown_Click);
            // 
            // tslSolskoLeto
            // 
            this.tslSolskoLeto.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tslSolskoLeto.Name = "tslSolskoLeto";
            this.tslSolskoLeto.Size = new System.Drawing.Size(47, 36);
            this.tslSolskoLeto.Text = "2013/14";
            // 
            // tsbUp
            // 
            this.tsbUp.AutoSize = false;
            this.tsbUp.AutoToolTip = false;
            this.tsbUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbUp.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tsbUp.Image = global::LoPolis.LoPolisMain.Properties.Resources.next;
            this.tsbUp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbUp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUp.Name = "tsbUp";
            this.tsbUp.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.tsbUp.Size = new System.Drawing.Size(24, 36);
            this.tsbUp.Click += new System.EventHandler(this.tsbUp_Click);
            // 
            // UcSchoolYear
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tsMain);
            this.Name = "UcSchoolYear";
            this.Size = new System.Drawing.Size(96, 39);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton tsbDown;
        private System.Windows.Forms.ToolStripLabel tslSolskoLeto;
        private System.Windows.Forms.ToolStripButton tsbUp;
    }
}
