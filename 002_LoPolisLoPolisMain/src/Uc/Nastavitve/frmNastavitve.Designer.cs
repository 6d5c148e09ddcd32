namespace LoPolis.LoPolisMain.Uc.Nastavitve
{
    partial class frmNastavitve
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tvnOsnovnoOkno = new System.Windows.Forms.TreeNode("Osnovno okno", 0, 0);
            this.tvnUporabnik = new System.Windows.Forms.TreeNode("Uporabnik", 1, 1);
            this.tvnSolskoLeto = new System.Windows.Forms.TreeNode("Šolsko leto", 4, 4);
            this.tvnBanka = new System.Windows.Forms.TreeNode("Modul Banka", 2, 2);
            this.tvnSkladisce = new System.Windows.Forms.TreeNode("Modul Vodenje blaga", 3, 3);
            this.sc = new System.Windows.Forms.SplitContainer();
            this.tvMain = new System.Windows.Forms.TreeView();
            this.ucOsnovnoOkno = new ucOsnovnoOkno();
            this.pCrta = new System.Windows.Forms.Panel();
            this.pCrtaSvetla = new System.Windows.Forms.Panel();
            this.pCrtaTemna = new System.Windows.Forms.Panel();
            this.ucUporabnik = new ucUporabnik();
            this.ucModulPot = new ucModulPot();
            this.ucSolskoLeto = new ucSolskoLeto();
            this.pBottom = new System.Windows.Forms.Panel();
            this.bClose = new System.Windows.Forms.Button();
            this.sc.Panel1.SuspendLayout();
            this.sc.Panel2.SuspendLayout();
            this.sc.SuspendLayout();
            this.pCrta.SuspendLayout();
            this.pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // sc
            // 
            this.sc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sc.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.sc.Location = new System.Drawing.Point(0, 0);
            this.sc.Name = "sc";
            // 
            // sc.Panel1
            // 
            this.sc.Panel1.Controls.Add(this.tvMain);
            // 
            // sc.Panel2
            // 
            this.sc.Panel2.Controls.Add(this.ucOsnovnoOkno);
            this.sc.Panel2.Controls.Add(this.pCrta);
            this.sc.Panel2.Controls.Add(this.ucUporabnik);
            this.sc.Panel2.Controls.Add(this.ucModulPot);
            this.sc.Panel2.Controls.Add(this.ucSolskoLeto);
            this.sc.Size = new System.Drawing.Size(504, 278);
            this.sc.SplitterDistance = 180;
            this.sc.TabIndex = 0;
            // 
            // tvMain
            // 
            this.tvMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvMain.HideSelection = false;
            this.tvMain.ItemHeight = 28;
            this.tvMain.Location = new System.Drawing.Point(0, 0);
            this.tvMain.Name = "tvMain";
            this.tvnOsnovnoOkno.ImageIndex = 0;
            this.tvnOsnovnoOkno.Name = "tvnOsnovnoOkno";
            this.tvnOsnovnoOkno.SelectedImageIndex = 0;
            this.tvnOsnovnoOkno.Tag = "0";
            this.tvnOsnovnoOkno.Text = "Osnovno okno";
            this.tvnUporabnik.ImageIndex = 1;
            this.tvnUporabnik.Name = "tvnUporabnik";
            this.tvnUporabnik.SelectedImageIndex = 1;
            this.tvnUporabnik.Tag = "1";
            this.tvnUporabnik.Text = "Uporabnik";
            this.tvnSolskoLeto.ImageIndex = 4;
            this.tvnSolskoLeto.Name = "tvnSolskoLeto";
            this.tvnSolskoLeto.SelectedImageIndex = 4;
            this.tvnSolskoLeto.Tag = "4";
            this.tvnSolskoLeto.Text = "Šolsko leto";
            this.tvnBanka.ImageIndex = 2;
            this.tvnBanka.Name = "tvnBanka";
            this.tvnBanka.SelectedImageIndex = 2;
            this.tvnBanka.Tag = "2";
            this.tvnBanka.Text = "Modul Banka";
            this.tvnSkladisce.ImageIndex = 3;
            this.tvnSkladisce.Name = "tvnSkladisce";
            this.tvnSkladisce.SelectedImageIndex = 3;
            this.tvnSkladisce.Tag = "3";
            this.tvnSkladisce.Text = "Modul Vodenje blaga";
            this.tvMain.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            this.tvnOsnovnoOkno,
            this.tvnUporabnik,
            this.tvnSolskoLeto,
            this.tvnBanka,
            this.tvnSkladisce});
            this.tvMain.ShowLines = false;
            this.tvMain.ShowPlusMinus = false;
            this.tvMain.ShowRootLines = false;
            this.tvMain.Size = new System.Drawing.Size(180, 278);
            this.tvMain.TabIndex = 0;
            this.tvMain.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvMain_AfterSelect);
            // 
            // ucOsnovnoOkno
            // 
            this.ucOsnovnoOkno.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucOsnovnoOkno.Location = new System.Drawing.Point(0, 0);
            this.ucOsnovnoOkno.Margin = new System.Windows.Forms.Padding(0);
            this.ucOsnovnoOkno.Name = "ucOsnovnoOkno";
            this.ucOsnovnoOkno.Size = new System.Drawing.Size(320, 276);
            this.ucOsnovnoOkno.TabIndex = 0;
            // 
            // pCrta
            // 
            this.pCrta.Controls.Add(this.pCrtaSvetla);
            this.pCrta.Controls.Add(this.pCrtaTemna);
            this.pCrta.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pCrta.Location = new System.Drawing.Point(0, 276);
            this.pCrta.Margin = new System.Windows.Forms.Padding(0);
            this.pCrta.Name = "pCrta";
            this.pCrta.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.pCrta.Size = new System.Drawing.Size(320, 2);
            this.pCrta.TabIndex = 2;
            // 
            // pCrtaSvetla
            // 
            this.pCrtaSvetla.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pCrtaSvetla.Dock = System.Windows.Forms.DockStyle.Top;
            this.pCrtaSvetla.Location = new System.Drawing.Point(10, 1);
            this.pCrtaSvetla.Margin = new System.Windows.Forms.Padding(0);
            this.pCrtaSvetla.Name = "pCrtaSvetla";
            this.pCrtaSvetla.Size = new System.Drawing.Size(300, 1);
            this.pCrtaSvetla.TabIndex = 1;
            // 
            // pCrtaTemna
            // 
            this.pCrtaTemna.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pCrtaTemna.Dock = System.Windows.Forms.DockStyle.Top;
            this.pCrtaTemna.Location = new System.Drawing.Point(10, 0);
            this.pCrtaTemna.Margin = new System.Windows.Forms.Padding(0);
            this.pCrtaTemna.Name = "pCrtaTemna";
            this.pCrtaTemna.Size = new System.Drawing.Size(300, 1);
            this.pCrtaTemna.TabIndex = 0;
            // 
            // ucUporabnik
            // 
            this.ucUporabnik.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucUporabnik.Location = new System.Drawing.Point(0, 0);
            this.ucUporabnik.Margin = new System.Windows.Forms.Padding(0);
            this.ucUporabnik.Name = "ucUporabnik";
            this.ucUporabnik.Size = new System.Drawing.Size(320, 278);
            this.ucUporabnik.TabIndex = 1;
            // 
            // ucModulPot
            // 
            this.ucModulPot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucModulPot.Location = new System.Drawing.Point(0, 0);
            this.ucModulPot.Margin = new System.Windows.Forms.Padding(0);
            this.ucModulPot.Name = "ucModulPot";
            this.ucModulPot.Size = new System.Drawing.Size(320, 278);
            this.ucModulPot.TabIndex = 3;
            // 
            // ucSolskoLeto
            // 
            this.ucSolskoLeto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucSolskoLeto.Location = new System.Drawing.Point(0, 0);
            this.ucSolskoLeto.Margin = new System.Windows.Forms.Padding(0);
            this.ucSolskoLeto.Name = "ucSolskoLeto";
            this.ucSolskoLeto.Size = new System.Drawing.Size(320, 278);
            this.ucSolskoLeto.TabIndex = 1;
            this.ucSolskoLeto.SolskoLetoSprememba += new ucSolskoLeto.SolskoLetoSpremembaHandler(this.ucSolskoLeto_SolskoLetoSprememba);
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.bClose);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Location = new System.Drawing.Point(0, 278);
            this.pBottom.Margin = new System.Windows.Forms.Padding(0);
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new System.Drawing.Size(504, 43);
            this.pBottom.TabIndex = 1;
            // 
            // bClose
            // 
            this.bClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bClose.Location = new System.Drawing.Point(394, 10);
            this.bClose.Margin = new System.Windows.Forms.Padding(10);
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(100, 23);
            this.bClose.TabIndex = 1;
            this.bClose.Text = "Zapri";
            this.bClose.UseVisualStyleBackColor = true;
            this.bClose.Click += new System.EventHandler(this.bClose_Click);
            // 
            // frmNastavitve
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(504, 321);
            this.Controls.Add(this.sc);
            this.Controls.Add(this.pBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNastavitve";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Lo.Polis Nastavitve";
            this.Load += new System.EventHandler(this.frmNastavitve_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.fNastavitve_FormClosing);
            this.sc.Panel1.ResumeLayout(false);
            this.sc.Panel2.ResumeLayout(false);
            this.sc.ResumeLayout(false);
            this.pCrta.ResumeLayout(false);
            this.pBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer sc;
        private System.Windows.Forms.TreeView tvMain;
        private ucOsnovnoOkno ucOsnovnoOkno;
        private ucUporabnik ucUporabnik;
        private ucSolskoLeto ucSolskoLeto;
        private System.Windows.Forms.Panel pBottom;
        private System.Windows.Forms.Button bClose;
        private System.Windows.Forms.Panel pCrta;
        private System.Windows.Forms.Panel pCrtaSvetla;
        private System.Windows.Forms.Panel pCrtaTemna;
        private ucModulPot ucModulPot;
        private System.Windows.Forms.TreeNode tvnOsnovnoOkno;
        private System.Windows.Forms.TreeNode tvnUporabnik;
        private System.Windows.Forms.TreeNode tvnSolskoLeto;
        private System.Windows.Forms.TreeNode tvnBanka;
        private System.Windows.Forms.TreeNode tvnSkladisce;
    }
}
