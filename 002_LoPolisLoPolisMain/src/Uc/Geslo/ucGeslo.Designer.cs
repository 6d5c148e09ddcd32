namespace LoPolis.LoPolisMain.Uc.Geslo {
    partial class ucGeslo {
        ///// <summary> 
        ///// Required designer variable.
        ///// </summary>
        private System.ComponentModel.IContainer components = null;

        ///// <summary> 
        ///// Clean up any resources being used.
        ///// </summary>
        ///// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        ///// <summary> 
        ///// Required method for Designer support - do not modify 
        ///// the contents of this method with the code editor.
        ///// </summary>
        private void InitializeComponent() {
            this.lGesloNavodila_ = new System.Windows.Forms.Label();
            this.lGesloNovoPonovno_ = new System.Windows.Forms.Label();
            this.lGesloSpremeni_ = new System.Windows.Forms.Label();
            this.lGesloStaro_ = new System.Windows.Forms.Label();
            this.tbGesloNovoPonovno = new System.Windows.Forms.TextBox();
            this.tbGesloStaro = new System.Windows.Forms.TextBox();
            this.lGesloNovo_ = new System.Windows.Forms.Label();
            this.tbGesloNovo = new System.Windows.Forms.TextBox();
            this.bGesloSpremeni = new System.Windows.Forms.Button();
            this.bClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lGesloNavodila_
            // 
            this.lGesloNavodila_.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lGesloNavodila_.ForeColor = System.Drawing.Color.Gray;
            this.lGesloNavodila_.Location = new System.Drawing.Point(163, 89);
            this.lGesloNavodila_.Margin = new System.Windows.Forms.Padding(0);
            this.lGesloNavodila_.Name = "lGesloNavodila_";
            this.lGesloNavodila_.Size = new System.Drawing.Size(120, 68);
            this.lGesloNavodila_.TabIndex = 7;
            this.lGesloNavodila_.Text = "Geslo naj vsebuje\r\nvsaj 6 znakov,\r\nod tega vsaj eno črko\r\nin vsaj eno številko.";
            // 
            // lGesloNovoPonovno_
            // 
            this.lGesloNovoPonovno_.AutoSize = true;
            this.lGesloNovoPonovno_.Location = new System.Drawing.Point(0, 119);
            this.lGesloNovoPonovno_.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.lGesloNovoPonovno_.Name = "lGesloNovoPonovno_";
            this.lGesloNovoPonovno_.Size = new System.Drawing.Size(106, 13);
            this.lGesloNovoPonovno_.TabIndex = 5;
            this.lGesloNovoPonovno_.Text = "ponovite novo geslo:";
            // 
            // lGesloSpremeni_
            // 
            this.lGesloSpremeni_.AutoSize = true;
            this.lGesloSpremeni_.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lGesloSpremeni_.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lGesloSpremeni_.Location = new System.Drawing.Point(0, 0);
            this.lGesloSpremeni_.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.lGesloSpremeni_.Name = "lGesloSpremeni_";
            this.lGesloSpremeni_.Size = new System.Drawing.Size(110, 13);
            this.lGesloSpremeni_.TabIndex = 0;
            this.lGesloSpremeni_.Text = "Sprememba gesla:";
            // 
            // lGesloStaro_
            // 
            this.lGesloStaro_.AutoSize = true;
            this.lGesloStaro_.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lGesloStaro_.Location = new System.Drawing.Point(0, 23);
            this.lGesloStaro_.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.lGesloStaro_.Name = "lGesloStaro_";
            this.lGesloStaro_.Size = new System.Drawing.Size(84, 13);
            this.lGesloStaro_.TabIndex = 1;
            this.lGesloStaro_.Text = "obstoječe geslo:";
            // 
            // tbGesloNovoPonovno
            // 
            this.tbGesloNovoPonovno.Location = new System.Drawing.Point(3, 137);
            this.tbGesloNovoPonovno.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.tbGesloNovoPonovno.Name = "tbGesloNovoPonovno";
            this.tbGesloNovoPonovno.Size = new System.Drawing.Size(150, 20);
            this.tbGesloNovoPonovno.TabIndex = 6;
            this.tbGesloNovoPonovno.UseSystemPasswordChar = true;
            // 
            // tbGesloStaro
            // 
            this.tbGesloStaro.Location = new System.Drawing.Point(3, 41);
            this.tbGesloStaro.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.tbGesloStaro.Name = "tbGesloStaro";
            this.tbGesloStaro.Size = new System.Drawing.Size(150, 20);
            this.tbGesloStaro.TabIndex = 2;
            this.tbGesloStaro.UseSystemPasswordChar = true;
            // 
            // lGesloNovo_
            // 
            this.lGesloNovo_.AutoSize = true;
            this.lGesloNovo_.Location = new System.Drawing.Point(0, 71);
            this.lGesloNovo_.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.lGesloNovo_.Name = "lGesloNovo_";
            this.lGesloNovo_.Size = new System.Drawing.Size(62, 13);
            this.lGesloNovo_.TabIndex = 3;
            this.lGesloNovo_.Text = "novo geslo:";
            // 
            // tbGesloNovo
            // 
            this.tbGesloNovo.Location = new System.Drawing.Point(3, 89);
            this.tbGesloNovo.Margin = new System.Windows.Forms.Padding(0, 0, 10, 10);
            this.tbGesloNovo.Name = "tbGesloNovo";
            this.tbGesloNovo.Size = new System.Drawing.Size(150, 20);
            this.tbGesloNovo.TabIndex = 4;
            this.tbGesloNovo.UseSystemPasswordChar = true;
            // 
            // bGesloSpremeni
            // 
            this.bGesloSpremeni.Image = global::LoPolis.LoPolisMain.Properties.Resources.potrdi_izberi;
            this.bGesloSpremeni.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.bGesloSpremeni.Location = new System.Drawing.Point(3, 167);
            this.bGesloSpremeni.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.bGesloSpremeni.Name = "bGesloSpremeni";
            this.bGesloSpremeni.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.bGesloSpremeni.Size = new System.Drawing.Size(90, 23);
            this.bGesloSpremeni.TabIndex = 8;
            this.bGesloSpremeni.Text = "spremeni";
            this.bGesloSpremeni.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bGesloSpremeni.UseVisualStyleBackColor = true;
            this.bGesloSpremeni.Click += new System.EventHandler(this.bGesloSpremeni_Click);
            // 
            // bClose
            // 
            this.bClose.Image = global::LoPolis.LoPolisMain.Properties.Resources.preklici_brisi;
            this.bClose.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.bClose.Location = new System.Drawing.Point(165, 167);
            this.bClose.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.bClose.Name = "bClose";
            this.bClose.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.bClose.Size = new System.Drawing.Size(110, 23);
            this.bClose.TabIndex = 9;
            this.bClose.Text = "zapri program";
            this.bClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bClose.UseVisualStyleBackColor = true;
            this.bClose.Visible = false;
            this.bClose.Click += new System.EventHandler(this.bClose_Click);
            // 
            // ucGeslo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bClose);
            this.Controls.Add(this.lGesloNavodila_);
            this.Controls.Add(this.lGesloNovoPonovno_);
            this.Controls.Add(this.lGesloSpremeni_);
            this.Controls.Add(this.lGesloStaro_);
            this.Controls.Add(this.tbGesloNovoPonovno);
            this.Controls.Add(this.tbGesloStaro);
            this.Controls.Add(this.lGesloNovo_);
            this.Controls.Add(this.tbGesloNovo);
            this.Controls.Add(this.bGesloSpremeni);
            this.Name = "ucGeslo";
            this.Size = new System.Drawing.Size(286, 192);
            this.Load += new System.EventHandler(this.ucGeslo_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lGesloNavodila_;
        private System.Windows.Forms.Label lGesloNovoPonovno_;
        private System.Windows.Forms.Label lGesloSpremeni_;
        private System.Windows.Forms.Label lGesloStaro_;
        private System.Windows.Forms.TextBox tbGesloNovoPonovno;
        private System.Windows.Forms.TextBox tbGesloStaro;
        private System.Windows.Forms.Label lGesloNovo_;
        private System.Windows.Forms.TextBox tbGesloNovo;
        private System.Windows.Forms.Button bGesloSpremeni;
        private System.Windows.Forms.Button bClose;

    }
}
