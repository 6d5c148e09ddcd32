/*
 * Shows an about dialog. The constructor builds the layout and sizes the icon according to the
 * active database. On load, the designer texts are replaced with localized strings, and the
 * background is painted as a gradient. Each link label gets a link covering its whole text, and a
 * click passes that target to the shell. The module-versions button opens a modal dialog and
 * disposes it once the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Logos.Mediator.Enums;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Diagnostics;

namespace LoPolis.LoPolisMain.Uc.Oprogramu {
    public class frmOprogramu : Form {
        private IContainer components;
        private Panel pBottom;
        private Button btnZapri;
        private Panel pBesedilo;
        private Panel pCrta;
        private Panel pCrtaSvetla;
        private Panel pCrtaTemna;
        private Panel pSlika;
        private FlowLayoutPanel flp;
        private Label lLoPolis;
        private Label lPravice;
        private Label lNaslov;
        private LinkLabel lblEposta;
        private LinkLabel lblInternetnaStran;
        private Label lTelefon;
        private PictureBox pbIkona;
        private Button btnVerzijeModulov;

        public frmOprogramu() {
            InitializeComponent();
            // The icon height depends on Program.DbName: lopolis keeps the designer's 210, and any
            // other database gets 170.
            pbIkona.Height = Program.DbName == DbName.lopolis ? 210 : 170;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.pBottom = new Panel();
            this.btnVerzijeModulov = new Button();
            this.btnZapri = new Button();
            this.pBesedilo = new Panel();
            this.flp = new FlowLayoutPanel();
            this.lLoPolis = new Label();
            this.lPravice = new Label();
            this.lNaslov = new Label();
            this.lTelefon = new Label();
            this.lblEposta = new LinkLabel();
            this.lblInternetnaStran = new LinkLabel();
            this.pCrta = new Panel();
            this.pCrtaSvetla = new Panel();
            this.pCrtaTemna = new Panel();
            this.pSlika = new Panel();
            this.pbIkona = new PictureBox();
            this.pBottom.SuspendLayout();
            this.pBesedilo.SuspendLayout();
            this.flp.SuspendLayout();
            this.pCrta.SuspendLayout();
            this.pSlika.SuspendLayout();
            ((ISupportInitialize)(this.pbIkona)).BeginInit();
            this.SuspendLayout();
            // 
            // pBottom
            // 
            this.pBottom.BackColor = Color.Transparent;
            this.pBottom.Controls.Add(this.btnVerzijeModulov);
            this.pBottom.Controls.Add(this.btnZapri);
            this.pBottom.Dock = DockStyle.Bottom;
            this.pBottom.Location = new Point(160, 184);
            this.pBottom.Margin = new Padding(0);
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new Size(358, 43);
            this.pBottom.TabIndex = 1;
            // 
            // btnVerzijeModulov
            // 
            this.btnVerzijeModulov.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnVerzijeModulov.Location = new Point(124, 10);
            this.btnVerzijeModulov.Margin = new Padding(10);
            this.btnVerzijeModulov.Name = "btnVerzijeModulov";
            this.btnVerzijeModulov.Size = new Size(100, 23);
            this.btnVerzijeModulov.TabIndex = 2;
            this.btnVerzijeModulov.Text = "Verzije modulov";
            this.btnVerzijeModulov.UseVisualStyleBackColor = true;
            this.btnVerzijeModulov.Click += new EventHandler(this.btnVerzijeModulov_Click);
            // 
            // btnZapri
            // 
            this.btnZapri.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnZapri.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.btnZapri.Location = new Point(244, 10);
            this.btnZapri.Margin = new Padding(10);
            this.btnZapri.Name = "btnZapri";
            this.btnZapri.Size = new Size(100, 23);
            this.btnZapri.TabIndex = 1;
            this.btnZapri.Text = "Zapri";
            this.btnZapri.UseVisualStyleBackColor = true;
            this.btnZapri.Click += new EventHandler(this.btnZapri_Click);
            // 
            // pBesedilo
            // 
            this.pBesedilo.BackColor = Color.Transparent;
            this.pBesedilo.Controls.Add(this.flp);
            this.pBesedilo.Controls.Add(this.pCrta);
            this.pBesedilo.Dock = DockStyle.Fill;
            this.pBesedilo.Location = new Point(160, 0);
            this.pBesedilo.Name = "pBesedilo";
            this.pBesedilo.Padding = new Padding(0, 0, 10, 0);
            this.pBesedilo.Size = new Size(358, 184);
            this.pBesedilo.TabIndex = 3;
            // 
            // flp
            // 
            this.flp.Controls.Add(this.lLoPolis);
            this.flp.Controls.Add(this.lPravice);
            this.flp.Controls.Add(this.lNaslov);
            this.flp.Controls.Add(this.lTelefon);
            this.flp.Controls.Add(this.lblEposta);
            this.flp.Controls.Add(this.lblInternetnaStran);
            this.flp.Dock = DockStyle.Fill;
            this.flp.FlowDirection = FlowDirection.TopDown;
            this.flp.Location = new Point(0, 0);
            this.flp.Margin = new Padding(0);
            this.flp.Name = "flp";
            this.flp.Padding = new Padding(10);
            this.flp.Size = new Size(348, 182);
            this.flp.TabIndex = 7;
            // 
            // lLoPolis
            // 
            this.lLoPolis.AutoSize = true;
            this.lLoPolis.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.lLoPolis.Location = new Point(10, 10);
            this.lLoPolis.Margin = new Padding(0);
            this.lLoPolis.Name = "lLoPolis";
            this.lLoPolis.Size = new Size(79, 22);
            this.lLoPolis.TabIndex = 5;
            this.lLoPolis.Text = "Lo.Polis";
            this.lLoPolis.TextAlign = ContentAlignment.BottomLeft;
            // 
            // lPravice
            // 
            this.lPravice.AutoSize = true;
            this.lPravice.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.lPravice.Location = new Point(10, 32);
            this.lPravice.Margin = new Padding(0, 0, 0, 15);
            this.lPravice.Name = "lPravice";
            this.lPravice.Size = new Size(308, 13);
            this.lPravice.TabIndex = 0;
            this.lPravice.Text = "Copyright © 2002-2011 Primer d.o.o. Vse pravice pridržane.";
            // 
            // lNaslov
            // 
            this.lNaslov.AutoSize = true;
            this.lNaslov.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.lNaslov.Location = new Point(10, 60);
            this.lNaslov.Margin = new Padding(0, 0, 0, 5);
            this.lNaslov.Name = "lNaslov";
            this.lNaslov.Size = new Size(115, 39);
            this.lNaslov.TabIndex = 1;
            this.lNaslov.Text = "Primer d.o.o.\r\nPrimerna ulica 1\r\n1000 Mesto";
            // 
            // lTelefon
            // 
            this.lTelefon.AutoSize = true;
            this.lTelefon.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.lTelefon.Location = new Point(10, 104);
            this.lTelefon.Margin = new Padding(0, 0, 0, 5);
            this.lTelefon.Name = "lTelefon";
            this.lTelefon.Size = new Size(90, 26);
            this.lTelefon.TabIndex = 7;
            this.lTelefon.Text = "tel.: 00 00 00 000\r\nfax: 00 00 00 001";
            // 
            // lblEposta
            // 
            this.lblEposta.ActiveLinkColor = Color.OrangeRed;
            this.lblEposta.AutoSize = true;
            this.lblEposta.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.lblEposta.LinkColor = Color.Firebrick;
            this.lblEposta.Location = new Point(10, 135);
            this.lblEposta.Margin = new Padding(0, 0, 0, 5);
            this.lblEposta.Name = "lblEposta";
            this.lblEposta.Size = new Size(82, 13);
            this.lblEposta.TabIndex = 3;
            this.lblEposta.TabStop = true;
            this.lblEposta.Text = "podpora@primer.example";
            this.lblEposta.VisitedLinkColor = Color.Firebrick;
            this.lblEposta.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lblEposta_LinkClicked);
            // 
            // lblInternetnaStran
            // 
            this.lblInternetnaStran.ActiveLinkColor = Color.OrangeRed;
            this.lblInternetnaStran.AutoSize = true;
            this.lblInternetnaStran.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.lblInternetnaStran.LinkColor = Color.Firebrick;
            this.lblInternetnaStran.Location = new Point(10, 153);
            this.lblInternetnaStran.Margin = new Padding(0);
            this.lblInternetnaStran.Name = "lblInternetnaStran";
            this.lblInternetnaStran.Size = new Size(69, 13);
            this.lblInternetnaStran.TabIndex = 2;
            this.lblInternetnaStran.TabStop = true;
            this.lblInternetnaStran.Text = "www.primer.example";
            this.lblInternetnaStran.VisitedLinkColor = Color.Firebrick;
            this.lblInternetnaStran.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lblInternetnaStran_LinkClicked);
            // 
            // pCrta
            // 
            this.pCrta.Controls.Add(this.pCrtaSvetla);
            this.pCrta.Controls.Add(this.pCrtaTemna);
            this.pCrta.Dock = DockStyle.Bottom;
            this.pCrta.Location = new Point(0, 182);
            this.pCrta.Margin = new Padding(0);
            this.pCrta.Name = "pCrta";
            this.pCrta.Padding = new Padding(10, 0, 0, 0);
            this.pCrta.Size = new Size(348, 2);
            this.pCrta.TabIndex = 6;
            // 
            // pCrtaSvetla
            // 
            this.pCrtaSvetla.BackColor = SystemColors.ControlLightLight;
            this.pCrtaSvetla.Dock = DockStyle.Top;
            this.pCrtaSvetla.Location = new Point(10, 1);
            this.pCrtaSvetla.Margin = new Padding(0);
            this.pCrtaSvetla.Name = "pCrtaSvetla";
            this.pCrtaSvetla.Size = new Size(338, 1);
            this.pCrtaSvetla.TabIndex = 1;
            // 
            // pCrtaTemna
            // 
            this.pCrtaTemna.BackColor = SystemColors.ControlDark;
            this.pCrtaTemna.Dock = DockStyle.Top;
            this.pCrtaTemna.Location = new Point(10, 0);
            this.pCrtaTemna.Margin = new Padding(0);
            this.pCrtaTemna.Name = "pCrtaTemna";
            this.pCrtaTemna.Size = new Size(338, 1);
            this.pCrtaTemna.TabIndex = 0;
            // 
            // pSlika
            // 
            this.pSlika.BackColor = Color.Transparent;
            this.pSlika.BackgroundImageLayout = ImageLayout.None;
            this.pSlika.Controls.Add(this.pbIkona);
            this.pSlika.Dock = DockStyle.Left;
            this.pSlika.Location = new Point(0, 0);
            this.pSlika.Margin = new Padding(0);
            this.pSlika.Name = "pSlika";
            this.pSlika.Padding = new Padding(1, 1, 1, 3);
            this.pSlika.Size = new Size(160, 227);
            this.pSlika.TabIndex = 2;
            // 
            // pbIkona
            // 
            this.pbIkona.Image = Properties.Resources.o_programu_ikona_logotipi_2;
            this.pbIkona.Location = new Point(8, 8);
            this.pbIkona.Margin = new Padding(0);
            this.pbIkona.Name = "pbIkona";
            this.pbIkona.Size = new Size(152, 210);
            this.pbIkona.TabIndex = 0;
            this.pbIkona.TabStop = false;
            // 
            // frmOprogramu
            // 
            this.AcceptButton = this.btnZapri;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(518, 227);
            this.Controls.Add(this.pBesedilo);
            this.Controls.Add(this.pBottom);
            this.Controls.Add(this.pSlika);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOprogramu";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "O programu";
            this.Load += new EventHandler(this.frmOprogramu_Load);
            this.pBottom.ResumeLayout(false);
            this.pBesedilo.ResumeLayout(false);
            this.flp.ResumeLayout(false);
            this.flp.PerformLayout();
            this.pCrta.ResumeLayout(false);
            this.pSlika.ResumeLayout(false);
            ((ISupportInitialize)(this.pbIkona)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Renders a vertical gradient, white at the top to the form's BackColor at the bottom,
        /// once into a bitmap sized to the form's current Width and Height. The bitmap is then
        /// stretched as the background. The brush and Graphics are disposed here, and the bitmap
        /// stays alive as BackgroundImage.
        /// </summary>
        void pobarvajOzadje() {
            LinearGradientBrush backBrush = new LinearGradientBrush(new Rectangle(0, 0, this.Width, this.Height), Color.White, this.BackColor, LinearGradientMode.Vertical);
            Bitmap image = new Bitmap(this.Width, this.Height);
            Graphics backGraphic = Graphics.FromImage(image);
            backGraphic.FillRectangle(backBrush, new Rectangle(0, 0, this.Width, this.Height));
            backGraphic.Dispose();
            backBrush.Dispose();
            this.BackgroundImage = image;
            this.BackgroundImageLayout = ImageLayout.Stretch;
        }

        private void btnZapri_Click(object sender, System.EventArgs e) {
            this.Close();
        }

        private void lblEposta_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // LinkData is the target attached in frmOprogramu_Load, so a click anywhere on the
            // text yields the mailto address.
            ShowLink(e.Link.LinkData.ToString());
        }

        private void lblInternetnaStran_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            ShowLink(e.Link.LinkData.ToString());
        }

        /// <summary>
        /// Process.Start hands the mailto or web address to the shell's default handler. The wait
        /// cursor covers only that call.
        /// </summary>
        private void ShowLink(string Target) {
            this.Cursor = Cursors.WaitCursor;
            System.Diagnostics.Process.Start(Target);
            this.Cursor = Cursors.Default;
        }

        private void btnVerzijeModulov_Click(object sender, EventArgs e) {
            this.Cursor = Cursors.WaitCursor;
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed
            // explicitly after the dialog returns.
            Uc.VerzijeModulov.frmVerzijeModulov f = new Uc.VerzijeModulov.frmVerzijeModulov();
            f.ShowDialog();
            f.Dispose();
            this.Cursor = Cursors.Default;
        }

        private void frmOprogramu_Load(object sender, EventArgs e) {
            // These assignments overwrite the designer texts at run time.
            btnVerzijeModulov.Text = Strings.Controls.ModuleVersions;
            btnZapri.Text = Strings.Controls.Close;

            this.Text = Strings.Controls.AboutTheProgram;
            lNaslov.Text = Strings.Controls.Logos;
            lTelefon.Text = Strings.Controls.LogosTelephones;
            lblEposta.Text = Strings.Controls.LogosEmail;
            lblInternetnaStran.Text = Strings.Controls.LogosHomePage;

            pobarvajOzadje();
            // The text must already be assigned here, because the link range 0..Text.Length covers
            // the localized text. The mail subject combines the help text, application name,
            // institution name and the user's first and last name.
            lblEposta.Links.Add(0, lblEposta.Text.Length, "mailto:" + Strings.Controls.LogosEmail + "?Subject=" + Strings.Controls.HelpWithProgram + " " + cm.AppName + " (" + cm.Catalogue.UstanovaNaziv + ", " + cm.up.Ime + " " + cm.up.Priimek + ")");
            lblInternetnaStran.Links.Add(0, lblInternetnaStran.Text.Length, Strings.Controls.LogosHomePage);

            if (!cm.DesignMode) lPravice.Text = Strings.Controls.Copyright + " 2002-" + cm.CurrentYear + " " + Strings.Controls.AllRightsReserved;
        }
    }
}
