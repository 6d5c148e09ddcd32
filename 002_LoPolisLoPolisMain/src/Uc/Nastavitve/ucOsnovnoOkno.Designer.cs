namespace LoPolis.LoPolisMain.Uc.Nastavitve
{
    partial class ucOsnovnoOkno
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
            this.gbOsnovnoOknoTaskBar = new System.Windows.Forms.GroupBox();
            this.rbOsnovnoOknoTaskBar_NE = new System.Windows.Forms.RadioButton();
            this.rbOsnovnoOknoTaskBar_DA = new System.Windows.Forms.RadioButton();
            this.gbOsnovnoOknoSkrivanje = new System.Windows.Forms.GroupBox();
            this.rbOsnovnoOknoSkrivanje_NE = new System.Windows.Forms.RadioButton();
            this.rbOsnovnoOknoSkrivanje_DA = new System.Windows.Forms.RadioButton();
            this.gbOsnovnoOknoNacinPrikaza = new System.Windows.Forms.GroupBox();
            this.rbOsnovnoOknoNacinPrikaza_Ploscice = new System.Windows.Forms.RadioButton();
            this.rbOsnovnoOknoNacinPrikaza_Mesto = new System.Windows.Forms.RadioButton();
            this.gbOsnovnoOknoTaskBar.SuspendLayout();
            this.gbOsnovnoOknoSkrivanje.SuspendLayout();
            this.gbOsnovnoOknoNacinPrikaza.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbOsnovnoOknoTaskBar
            // 
            this.gbOsnovnoOknoTaskBar.Controls.Add(this.rbOsnovnoOknoTaskBar_NE);
            this.gbOsnovnoOknoTaskBar.Controls.Add(this.rbOsnovnoOknoTaskBar_DA);
            this.gbOsnovnoOknoTaskBar.Location = new System.Drawing.Point(10, 130);
            this.gbOsnovnoOknoTaskBar.Margin = new System.Windows.Forms.Padding(10, 0, 10, 10);
            this.gbOsnovnoOknoTaskBar.Name = "gbOsnovnoOknoTaskBar";
            this.gbOsnovnoOknoTaskBar.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.gbOsnovnoOknoTaskBar.Size = new System.Drawing.Size(300, 50);
            this.gbOsnovnoOknoTaskBar.TabIndex = 2;
            this.gbOsnovnoOknoTaskBar.TabStop = false;
            this.gbOsnovnoOknoTaskBar.Text = "Osnovno okno, ko je minimirano:";
            // 
            // rbOsnovnoOknoTaskBar_NE
            // 
            this.rbOsnovnoOknoTaskBar_NE.AccessibleDescription = "OsnovnoOknoTaskBar";
            this.rbOsnovnoOknoTaskBar_NE.AutoSize = true;
            this.rbOsnovnoOknoTaskBar_NE.Location = new System.Drawing.Point(171, 23);
            this.rbOsnovnoOknoTaskBar_NE.Margin = new System.Windows.Forms.Padding(0, 0, 10, 10);
            this.rbOsnovnoOknoTaskBar_NE.Name = "rbOsnovnoOknoTaskBar_NE";
            this.rbOsnovnoOknoTaskBar_NE.Size = new System.Drawing.Size(43, 17);
            this.rbOsnovnoOknoTaskBar_NE.TabIndex = 1;
            this.rbOsnovnoOknoTaskBar_NE.Text = "skrij";
            this.rbOsnovnoOknoTaskBar_NE.UseVisualStyleBackColor = true;
            // 
            // rbOsnovnoOknoTaskBar_DA
            // 
            this.rbOsnovnoOknoTaskBar_DA.AccessibleDescription = "OsnovnoOknoTaskBar";
            this.rbOsnovnoOknoTaskBar_DA.AutoSize = true;
            this.rbOsnovnoOknoTaskBar_DA.Checked = true;
            this.rbOsnovnoOknoTaskBar_DA.Location = new System.Drawing.Point(10, 23);
            this.rbOsnovnoOknoTaskBar_DA.Margin = new System.Windows.Forms.Padding(0, 0, 10, 10);
            this.rbOsnovnoOknoTaskBar_DA.Name = "rbOsnovnoOknoTaskBar_DA";
            this.rbOsnovnoOknoTaskBar_DA.Size = new System.Drawing.Size(136, 17);
            this.rbOsnovnoOknoTaskBar_DA.TabIndex = 0;
            this.rbOsnovnoOknoTaskBar_DA.TabStop = true;
            this.rbOsnovnoOknoTaskBar_DA.Text = "prikaži v opravilni vrstici";
            this.rbOsnovnoOknoTaskBar_DA.UseVisualStyleBackColor = true;
            this.rbOsnovnoOknoTaskBar_DA.CheckedChanged += new System.EventHandler(this.rbOsnovnoOknoTaskBar_CheckedChanged);
            // 
            // gbOsnovnoOknoSkrivanje
            // 
            this.gbOsnovnoOknoSkrivanje.Controls.Add(this.rbOsnovnoOknoSkrivanje_NE);
            this.gbOsnovnoOknoSkrivanje.Controls.Add(this.rbOsnovnoOknoSkrivanje_DA);
            this.gbOsnovnoOknoSkrivanje.Location = new System.Drawing.Point(10, 70);
            this.gbOsnovnoOknoSkrivanje.Margin = new System.Windows.Forms.Padding(10, 0, 10, 10);
            this.gbOsnovnoOknoSkrivanje.Name = "gbOsnovnoOknoSkrivanje";
            this.gbOsnovnoOknoSkrivanje.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.gbOsnovnoOknoSkrivanje.Size = new System.Drawing.Size(300, 50);
            this.gbOsnovnoOknoSkrivanje.TabIndex = 1;
            this.gbOsnovnoOknoSkrivanje.TabStop = false;
            this.gbOsnovnoOknoSkrivanje.Text = "Osnovno okno minimiraj:";
            // 
            // rbOsnovnoOknoSkrivanje_NE
            // 
            this.rbOsnovnoOknoSkrivanje_NE.AccessibleDescription = "OsnovnoOknoSkrivanje";
            this.rbOsnovnoOknoSkrivanje_NE.AutoSize = true;
            this.rbOsnovnoOknoSkrivanje_NE.Location = new System.Drawing.Point(171, 23);
            this.rbOsnovnoOknoSkrivanje_NE.Margin = new System.Windows.Forms.Padding(0, 0, 10, 10);
            this.rbOsnovnoOknoSkrivanje_NE.Name = "rbOsnovnoOknoSkrivanje_NE";
            this.rbOsnovnoOknoSkrivanje_NE.Size = new System.Drawing.Size(49, 17);
            this.rbOsnovnoOknoSkrivanje_NE.TabIndex = 1;
            this.rbOsnovnoOknoSkrivanje_NE.Text = "nikoli";
            this.rbOsnovnoOknoSkrivanje_NE.UseVisualStyleBackColor = true;
            // 
            // rbOsnovnoOknoSkrivanje_DA
            // 
            this.rbOsnovnoOknoSkrivanje_DA.AccessibleDescription = "OsnovnoOknoSkrivanje";
            this.rbOsnovnoOknoSkrivanje_DA.AutoSize = true;
            this.rbOsnovnoOknoSkrivanje_DA.Checked = true;
            this.rbOsnovnoOknoSkrivanje_DA.Location = new System.Drawing.Point(10, 23);
            this.rbOsnovnoOknoSkrivanje_DA.Margin = new System.Windows.Forms.Padding(0, 0, 10, 10);
            this.rbOsnovnoOknoSkrivanje_DA.Name = "rbOsnovnoOknoSkrivanje_DA";
            this.rbOsnovnoOknoSkrivanje_DA.Size = new System.Drawing.Size(151, 17);
            this.rbOsnovnoOknoSkrivanje_DA.TabIndex = 0;
            this.rbOsnovnoOknoSkrivanje_DA.TabStop = true;
            this.rbOsnovnoOknoSkrivanje_DA.Text = "ko odprem katerikoli modul";
            this.rbOsnovnoOknoSkrivanje_DA.UseVisualStyleBackColor = true;
            this.rbOsnovnoOknoSkrivanje_DA.CheckedChanged += new System.EventHandler(this.rbGlavnoOknoSkrivanje_CheckedChanged);
            // 
            // gbOsnovnoOknoNacinPrikaza
            // 
            this.gbOsnovnoOknoNacinPrikaza.Controls.Add(this.rbOsnovnoOknoNacinPrikaza_Ploscice);
            this.gbOsnovnoOknoNacinPrikaza.Controls.Add(this.rbOsnovnoOknoNacinPrikaza_Mesto);
            this.gbOsnovnoOknoNacinPrikaza.Location = new System.Drawing.Point(10, 10);
            this.gbOsnovnoOknoNacinPrikaza.Margin = new System.Windows.Forms.Padding(10);
            this.gbOsnovnoOknoNacinPrikaza.Name = "gbOsnovnoOknoNacinPrikaza";
            this.gbOsnovnoOknoNacinPrikaza.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.gbOsnovnoOknoNacinPrikaza.Size = new System.Drawing.Size(300, 50);
            this.gbOsnovnoOknoNacinPrikaza.TabIndex = 0;
            this.gbOsnovnoOknoNacinPrikaza.TabStop = false;
            this.gbOsnovnoOknoNacinPrikaza.Text = "Module v osnovnem oknu prikaži kot:";
            // 
            // rbOsnovnoOknoNacinPrikaza_Ploscice
            // 
            this.rbOsnovnoOknoNacinPrikaza_Ploscice.AccessibleDescription = "OsnovnoOknoNacinPrikaza";
            this.rbOsnovnoOknoNacinPrikaza_Ploscice.AutoSize = true;
            this.rbOsnovnoOknoNacinPrikaza_Ploscice.Location = new System.Drawing.Point(171, 23);
            this.rbOsnovnoOknoNacinPrikaza_Ploscice.Margin = new System.Windows.Forms.Padding(0, 0, 10, 10);
            this.rbOsnovnoOknoNacinPrikaza_Ploscice.Name = "rbOsnovnoOknoNacinPrikaza_Ploscice";
            this.rbOsnovnoOknoNacinPrikaza_Ploscice.Size = new System.Drawing.Size(64, 17);
            this.rbOsnovnoOknoNacinPrikaza_Ploscice.TabIndex = 1;
            this.rbOsnovnoOknoNacinPrikaza_Ploscice.Text = "ploščice";
            this.rbOsnovnoOknoNacinPrikaza_Ploscice.UseVisualStyleBackColor = true;
            // 
            // rbOsnovnoOknoNacinPrikaza_Mesto
            // 
            this.rbOsnovnoOknoNacinPrikaza_Mesto.AccessibleDescription = "OsnovnoOknoNacinPrikaza";
            this.rbOsnovnoOknoNacinPrikaza_Mesto.AutoSize = true;
            this.rbOsnovnoOknoNacinPrikaza_Mesto.Checked = true;
            this.rbOsnovnoOknoNacinPrikaza_Mesto.Location = new System.Drawing.Point(10, 23);
            this.rbOsnovnoOknoNacinPrikaza_Mesto.Margin = new System.Windows.Forms.Padding(0, 0, 10, 10);
            this.rbOsnovnoOknoNacinPrikaza_Mesto.Name = "rbOsnovnoOknoNacinPrikaza_Mesto";
            this.rbOsnovnoOknoNacinPrikaza_Mesto.Size = new System.Drawing.Size(99, 17);
            this.rbOsnovnoOknoNacinPrikaza_Mesto.TabIndex = 0;
            this.rbOsnovnoOknoNacinPrikaza_Mesto.TabStop = true;
            this.rbOsnovnoOknoNacinPrikaza_Mesto.Text = "ilustracija mesta";
            this.rbOsnovnoOknoNacinPrikaza_Mesto.UseVisualStyleBackColor = true;
            this.rbOsnovnoOknoNacinPrikaza_Mesto.CheckedChanged += new System.EventHandler(this.rbOsnovnoOknoNacinPrikaza_CheckedChanged);
            // 
            // ucOsnovnoOkno
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbOsnovnoOknoNacinPrikaza);
            this.Controls.Add(this.gbOsnovnoOknoTaskBar);
            this.Controls.Add(this.gbOsnovnoOknoSkrivanje);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucOsnovnoOkno";
            this.Size = new System.Drawing.Size(320, 190);
            this.Load += new System.EventHandler(this.ucOsnovnoOkno_Load);
            this.gbOsnovnoOknoTaskBar.ResumeLayout(false);
            this.gbOsnovnoOknoTaskBar.PerformLayout();
            this.gbOsnovnoOknoSkrivanje.ResumeLayout(false);
            this.gbOsnovnoOknoSkrivanje.PerformLayout();
            this.gbOsnovnoOknoNacinPrikaza.ResumeLayout(false);
            this.gbOsnovnoOknoNacinPrikaza.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbOsnovnoOknoTaskBar;
        private System.Windows.Forms.RadioButton rbOsnovnoOknoTaskBar_NE;
        private System.Windows.Forms.RadioButton rbOsnovnoOknoTaskBar_DA;
        private System.Windows.Forms.GroupBox gbOsnovnoOknoSkrivanje;
        private System.Windows.Forms.RadioButton rbOsnovnoOknoSkrivanje_NE;
        private System.Windows.Forms.RadioButton rbOsnovnoOknoSkrivanje_DA;
        private System.Windows.Forms.GroupBox gbOsnovnoOknoNacinPrikaza;
        private System.Windows.Forms.RadioButton rbOsnovnoOknoNacinPrikaza_Ploscice;
        private System.Windows.Forms.RadioButton rbOsnovnoOknoNacinPrikaza_Mesto;


    }
}
