namespace LoPolis.LoPolisMain.Uc.Nastavitve
{
    partial class ucSolskoLeto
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
            this.gbSolskoLeto = new System.Windows.Forms.GroupBox();
            this.lSolskoLeto_ = new System.Windows.Forms.Label();
            this.cbSolskoLeto = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbOrganization = new System.Windows.Forms.ComboBox();
            this.bNewSchoolYearRefresh = new System.Windows.Forms.Button();
            this.bNewSchoolYear = new System.Windows.Forms.Button();
            this.gbMaxSchoolYearFrom = new System.Windows.Forms.GroupBox();
            this.bSaveNewSchoolYearSetting = new System.Windows.Forms.Button();
            this.nudNumberOfDays = new System.Windows.Forms.NumericUpDown();
            this.lSaveNewSchoolYearSetting = new System.Windows.Forms.Label();
            this.gbSolskoLeto.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbMaxSchoolYearFrom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberOfDays)).BeginInit();
            this.SuspendLayout();
            // 
            // gbSolskoLeto
            // 
            this.gbSolskoLeto.Controls.Add(this.lSolskoLeto_);
            this.gbSolskoLeto.Controls.Add(this.cbSolskoLeto);
            this.gbSolskoLeto.Location = new System.Drawing.Point(10, 216);
            this.gbSolskoLeto.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.gbSolskoLeto.Name = "gbSolskoLeto";
            this.gbSolskoLeto.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.gbSolskoLeto.Size = new System.Drawing.Size(300, 54);
            this.gbSolskoLeto.TabIndex = 100;
            this.gbSolskoLeto.TabStop = false;
            this.gbSolskoLeto.Text = "Šolsko leto";
            this.gbSolskoLeto.Visible = false;
            // 
            // lSolskoLeto_
            // 
            this.lSolskoLeto_.AutoSize = true;
            this.lSolskoLeto_.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lSolskoLeto_.Location = new System.Drawing.Point(10, 26);
            this.lSolskoLeto_.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.lSolskoLeto_.Name = "lSolskoLeto_";
            this.lSolskoLeto_.Size = new System.Drawing.Size(139, 13);
            this.lSolskoLeto_.TabIndex = 12;
            this.lSolskoLeto_.Text = "trenutno izbrano šolsko leto:";
            // 
            // cbSolskoLeto
            // 
            this.cbSolskoLeto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSolskoLeto.FormattingEnabled = true;
            this.cbSolskoLeto.Location = new System.Drawing.Point(154, 23);
            this.cbSolskoLeto.Margin = new System.Windows.Forms.Padding(0);
            this.cbSolskoLeto.MaxDropDownItems = 10;
            this.cbSolskoLeto.Name = "cbSolskoLeto";
            this.cbSolskoLeto.Size = new System.Drawing.Size(136, 21);
            this.cbSolskoLeto.TabIndex = 2;
            this.cbSolskoLeto.SelectedValueChanged += new System.EventHandler(this.cbSolskoLeto_SelectedValueChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cbOrganization);
            this.groupBox1.Controls.Add(this.bNewSchoolYearRefresh);
            this.groupBox1.Controls.Add(this.bNewSchoolYear);
            this.groupBox1.Location = new System.Drawing.Point(10, 10);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.groupBox1.Size = new System.Drawing.Size(300, 92);
            this.groupBox1.TabIndex = 101;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Novo šolsko leto";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label1.Location = new System.Drawing.Point(10, 28);
            this.label1.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 13);
            this.label1.TabIndex = 19;
            this.label1.Text = "ustanova:";
            // 
            // cbOrganization
            // 
            this.cbOrganization.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOrganization.FormattingEnabled = true;
            this.cbOrganization.Location = new System.Drawing.Point(69, 25);
            this.cbOrganization.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.cbOrganization.MaxDropDownItems = 10;
            this.cbOrganization.Name = "cbOrganization";
            this.cbOrganization.Size = new System.Drawing.Size(221, 21);
            this.cbOrganization.TabIndex = 18;
            // 
            // bNewSchoolYearRefresh
            // 
            this.bNewSchoolYearRefresh.Image = LoPolis.LoPolisMain.Properties.Resources.solsko_leto_osvezi;
            this.bNewSchoolYearRefresh.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.bNewSchoolYearRefresh.Location = new System.Drawing.Point(170, 56);
            this.bNewSchoolYearRefresh.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.bNewSchoolYearRefresh.Name = "bNewSchoolYearRefresh";
            this.bNewSchoolYearRefresh.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.bNewSchoolYearRefresh.Size = new System.Drawing.Size(120, 23);
            this.bNewSchoolYearRefresh.TabIndex = 17;
            this.bNewSchoolYearRefresh.Text = "osveži podatke";
            this.bNewSchoolYearRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bNewSchoolYearRefresh.UseVisualStyleBackColor = true;
            this.bNewSchoolYearRefresh.Click += new System.EventHandler(this.bNewSchoolYearRefresh_Click);
            // 
            // bNewSchoolYear
            // 
            this.bNewSchoolYear.Image = LoPolis.LoPolisMain.Properties.Resources.solsko_leto_plus;
            this.bNewSchoolYear.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.bNewSchoolYear.Location = new System.Drawing.Point(13, 56);
            this.bNewSchoolYear.Margin = new System.Windows.Forms.Padding(0, 0, 10, 10);
            this.bNewSchoolYear.Name = "bNewSchoolYear";
            this.bNewSchoolYear.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.bNewSchoolYear.Size = new System.Drawing.Size(130, 23);
            this.bNewSchoolYear.TabIndex = 16;
            this.bNewSchoolYear.Text = "ustvari šolsko leto";
            this.bNewSchoolYear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bNewSchoolYear.UseVisualStyleBackColor = true;
            this.bNewSchoolYear.Click += new System.EventHandler(this.bNewSchoolYear_Click);
            // 
            // gbMaxSchoolYearFrom
            // 
            this.gbMaxSchoolYearFrom.Controls.Add(this.bSaveNewSchoolYearSetting);
            this.gbMaxSchoolYearFrom.Controls.Add(this.nudNumberOfDays);
            this.gbMaxSchoolYearFrom.Controls.Add(this.lSaveNewSchoolYearSetting);
            this.gbMaxSchoolYearFrom.Location = new System.Drawing.Point(10, 115);
            this.gbMaxSchoolYearFrom.Name = "gbMaxSchoolYearFrom";
            this.gbMaxSchoolYearFrom.Size = new System.Drawing.Size(300, 95);
            this.gbMaxSchoolYearFrom.TabIndex = 102;
            this.gbMaxSchoolYearFrom.TabStop = false;
            this.gbMaxSchoolYearFrom.Text = "Nastavitev izbire privzetega šolskega leta";
            // 
            // bSaveNewSchoolYearSetting
            // 
            this.bSaveNewSchoolYearSetting.Location = new System.Drawing.Point(13, 61);
            this.bSaveNewSchoolYearSetting.Name = "bSaveNewSchoolYearSetting";
            this.bSaveNewSchoolYearSetting.Size = new System.Drawing.Size(130, 23);
            this.bSaveNewSchoolYearSetting.TabIndex = 2;
            this.bSaveNewSchoolYearSetting.Text = "Shrani";
            this.bSaveNewSchoolYearSetting.UseVisualStyleBackColor = true;
            this.bSaveNewSchoolYearSetting.Click += new System.EventHandler(this.bSaveNewSchoolYearSetting_Click);
            // 
            // nudNumberOfDays
            // 
            this.nudNumberOfDays.Location = new System.Drawing.Point(251, 27);
            this.nudNumberOfDays.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nudNumberOfDays.Name = "nudNumberOfDays";
            this.nudNumberOfDays.Size = new System.Drawing.Size(39, 20);
            this.nudNumberOfDays.TabIndex = 1;
            // 
            // lSaveNewSchoolYearSetting
            // 
            this.lSaveNewSchoolYearSetting.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lSaveNewSchoolYearSetting.Location = new System.Drawing.Point(10, 25);
            this.lSaveNewSchoolYearSetting.Name = "lSaveNewSchoolYearSetting";
            this.lSaveNewSchoolYearSetting.Size = new System.Drawing.Size(235, 33);
            this.lSaveNewSchoolYearSetting.TabIndex = 0;
            this.lSaveNewSchoolYearSetting.Text = "Št. dni pred začetkom šolskega leta, ko se začne uporabljati zadnje kreirano šolsko leto:";
            // 
            // ucSolskoLeto
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbMaxSchoolYearFrom);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbSolskoLeto);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucSolskoLeto";
            this.Size = new System.Drawing.Size(320, 298);
            this.Load += new System.EventHandler(this.ucSolskoLeto_Load);
            this.gbSolskoLeto.ResumeLayout(false);
            this.gbSolskoLeto.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbMaxSchoolYearFrom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberOfDays)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbSolskoLeto;
        private System.Windows.Forms.ComboBox cbSolskoLeto;
        private System.Windows.Forms.Label lSolskoLeto_;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button bNewSchoolYearRefresh;
        private System.Windows.Forms.Button bNewSchoolYear;
        private System.Windows.Forms.ComboBox cbOrganization;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gbMaxSchoolYearFrom;
        private System.Windows.Forms.Label lSaveNewSchoolYearSetting;
        private System.Windows.Forms.NumericUpDown nudNumberOfDays;
        private System.Windows.Forms.Button bSaveNewSchoolYearSetting;
    }
}
