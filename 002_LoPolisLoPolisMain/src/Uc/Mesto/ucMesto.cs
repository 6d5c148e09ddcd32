/*
 * Shows a town picture with transparent labels laid over it as hotspots, each carrying a short
 * code in Tag. Hovering shows a highlight image on that label, looks up the module for the tag in
 * cm.Catalogue.Moduli, and shows its name and short description in lNaslov and lOpis. Clicking
 * raises MestoClick with the two parts returned by cm.GetModulIDFromControlTag. lUra and the small
 * lUraKazalci share the tag "EDC" and both drive the Ura clock's hover state. fill passes the
 * database server's time to Ura.AddClock, and UraKazalciUpdate lets the owner repaint the hands.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using LoPolis.LoPolisMain;

namespace LoPolis.LoPolisMain.Uc.Mesto
{
    public class ucMesto : UserControl
    {
        /// <summary>
        /// Backing delegate for MestoClick, kept as a field so modul_Click can test for no
        /// subscribers before raising.
        /// </summary>
        private frmMain.ucMestoEventHandler MestoClickEvent;
        public event frmMain.ucMestoEventHandler MestoClick { add { MestoClickEvent += value; } remove { MestoClickEvent -= value; } }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lZdravstveniDom;
        private System.Windows.Forms.Label lUprava;
        private System.Windows.Forms.Label lUra;
        private System.Windows.Forms.Label lStatisticniUrad;
        private System.Windows.Forms.Label lKavarna;
        private System.Windows.Forms.Label lPosta;
        private System.Windows.Forms.Label lPostniNabiralnik;
        private System.Windows.Forms.Label lTiskarna;
        private System.Windows.Forms.Label lTrgovina;
        private System.Windows.Forms.Label lSova;
        private System.Windows.Forms.Label lOpravljivke;
        private System.Windows.Forms.Label lStadion;
        private System.Windows.Forms.Label lZelezniskaPostaja;
        private System.Windows.Forms.Label lOblaki;
        private System.Windows.Forms.Label lNaslov;
        private System.Windows.Forms.Label lOpis;
        private System.Windows.Forms.ToolTip toolTip;
        public System.Windows.Forms.Label lRestavracija;
        public System.Windows.Forms.Label lTempelj;
        private System.Windows.Forms.Label lBanka;
        public System.Windows.Forms.Label lMaticniUrad;
        public System.Windows.Forms.Label lSola;
        private System.Windows.Forms.Label lUraKazalci;

        public ucMesto()
        {
            InitializeComponent();

            // fill queries the database, so it runs only when cm.DesignMode is false.
            if (!cm.DesignMode)
            {
                fill();
            }
        }

        private void fill()
        {
            // Clears the designer placeholder texts "Naslov" and "Opis" so nothing shows until a
            // hotspot is hovered.
            lNaslov.Text = "";
            lOpis.Text = "";

            // The clock starts from the server's GetDate() result rather than the local machine's
            // clock.
            Ura.AddClock(lUraKazalci, (DateTime)cm.db.Scalar("SELECT GetDate();"));
        }

        private void modul_Click(object sender, EventArgs e)
        {
            if (MestoClickEvent != null)
            {
                // lOblaki, lNaslov and lOpis also route clicks here, and they have no Tag, so they
                // pass a null tag.
                String[] tag = cm.GetModulIDFromControlTag(((Label)sender).Tag);
                MestoClickEvent(this, new ucMestoEventArgs(tag[0], tag[1]));
            }
        }

        private void modul_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;

            Image img = null;

            // Each label has its own highlight image. A sender not matched below keeps img null,
            // which clears its image.
            if (sender == lRestavracija) img = LoPolis.LoPolisMain.Properties.Resources.Mesto_restavracija;
            else if (sender == lZdravstveniDom) img = LoPolis.LoPolisMain.Properties.Resources.Mesto_zdravstveni_dom;
            else if (sender == lSola) img = LoPolis.LoPolisMain.Properties.Resources.Mesto_sola;
            else if (sender == lBanka) img = LoPolis.LoPolisMain.Properties.Resources.Mesto_banka;
            else if (sender == lTempelj) img = LoPolis.LoPolisMain.Properties.Resources.Mesto_tempelj;
            else if (sender == lUprava) img = LoPolis.LoPolisMain.Properties.Resources.Mesto_uprava;
            else if (sender == lUra) img = LoPolis.LoPolisMain.Properties.Resources.Mesto_ura;
            else if (sender == lStatisticniUrad) img = LoPolis.LoPolisMain.Properties.Resources.Mesto_statisticni_urad;
            else if (sender == lMaticniUrad) img = LoPolis.LoPolisMain.Properties.Resources.Mesto_maticni_urad;
            else if (sender == lKavarna) img = LoPolis.LoPolisMain.Properties.Resources.Mesto_kavarna;
            else if (sender == lPosta) img = LoPolis.LoPolisMain.Properties.Resources.Mesto_posta;
            else if (sender == lPostniNabiralnik) img = LoPolis.LoPolisMain.Properties.Resources.Mesto_postni_nabiralnik;
            else if (sender == lTiskarna) img = LoPolis.LoPolisMain.Properties.Resources.Mesto_tiskarna;
            else if (sender == lTrgovina) img = LoPolis.LoPolisMain.Properties.Resources.Mesto_trgovina;
            else if (sender == lSova) img = LoPolis.LoPolisMain.Properties.Resources.Mesto_sova;
            else if (sender == lOpravljivke)
            {
                img = LoPolis.LoPolisMain.Properties.Resources.Mesto_opravljivke;
                // This hotspot also lights the separate lOblaki area; modul_MouseLeave clears it
                // again.
                lOblaki.Image = LoPolis.LoPolisMain.Properties.Resources.Mesto_oblaki;
            }
            else if (sender == lStadion) img = LoPolis.LoPolisMain.Properties.Resources.Mesto_stadion;
            else if (sender == lZelezniskaPostaja) img = LoPolis.LoPolisMain.Properties.Resources.Mesto_zelezniska_postaja;

            ((Label)sender).Image = img;

            if (sender == lUra) Ura.SetHover(true);

            if (((Label)sender).Tag != null)
            {
                // DataRowCollection.Find looks up by primary key, so Moduli must have one. If no
                // row matches, the texts stay empty from the last MouseLeave.
                DataRow row = cm.Catalogue.Moduli.Rows.Find(cm.GetModulIDFromControlTag(((Label)sender).Tag.ToString())[0]);
                if (row != null)
                {
                    lNaslov.Text = row["Ime"].ToString();
                    lOpis.Text = row["KratekOpis"].ToString();
                }
            }
        }

        private void modul_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;

            ((Label)sender).Image = null;
            if (sender == lOpravljivke) lOblaki.Image = null;
            if (sender == lUra) Ura.SetHover(false);

            lNaslov.Text = "";
            lOpis.Text = "";
        }

        /// <summary>
        /// lUraKazalci (599,188, 22x22) lies inside lUra (584..648, 160..247). It was added to
        /// Controls before lUra, so it sits on top. Entering it fires lUra's MouseLeave, so this
        /// handler puts back lUra's image, the texts and the clock hover.
        /// </summary>
        private void lUraKazalci_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            
            // Tag is always "EDC" here, so the ToString call needs no null check.
            DataRow row = cm.Catalogue.Moduli.Rows.Find(cm.GetModulIDFromControlTag(((Label)sender).Tag.ToString())[0]);
            if (row != null)
            {
                lNaslov.Text = row["Ime"].ToString();
                lOpis.Text = row["KratekOpis"].ToString();
            }
            lUra.Image = LoPolis.LoPolisMain.Properties.Resources.Mesto_ura;
            Ura.SetHover(true);
        }
        /// <summary>
        /// Only the image and the clock hover are reset. Moving back onto lUra triggers
        /// modul_MouseEnter, which sets them again.
        /// </summary>
        private void lUraKazalci_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;

            lUra.Image = null;
            Ura.SetHover(false);
        }

        /// <summary>
        /// Public so the owner can repaint the clock hands.
        /// </summary>
        public void UraKazalciUpdate()
        {
            Ura.PaintInitialHands();
        }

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

        /// <summary>
        /// Controls added earlier are drawn above later ones. That is why lUraKazalci, added before
        /// lUra, receives the mouse over the clock face.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lRestavracija = new System.Windows.Forms.Label();
            this.lZdravstveniDom = new System.Windows.Forms.Label();
            this.lSola = new System.Windows.Forms.Label();
            this.lBanka = new System.Windows.Forms.Label();
            this.lTempelj = new System.Windows.Forms.Label();
            this.lUprava = new System.Windows.Forms.Label();
            this.lUra = new System.Windows.Forms.Label();
            this.lStatisticniUrad = new System.Windows.Forms.Label();
            this.lMaticniUrad = new System.Windows.Forms.Label();
            this.lKavarna = new System.Windows.Forms.Label();
            this.lPosta = new System.Windows.Forms.Label();
            this.lPostniNabiralnik = new System.Windows.Forms.Label();
            this.lTiskarna = new System.Windows.Forms.Label();
            this.lTrgovina = new System.Windows.Forms.Label();
            this.lSova = new System.Windows.Forms.Label();
            this.lOpravljivke = new System.Windows.Forms.Label();
            this.lStadion = new System.Windows.Forms.Label();
            this.lZelezniskaPostaja = new System.Windows.Forms.Label();
            this.lOblaki = new System.Windows.Forms.Label();
            this.lNaslov = new System.Windows.Forms.Label();
            this.lOpis = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lUraKazalci = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lRestavracija
            // 
            this.lRestavracija.BackColor = System.Drawing.Color.Transparent;
            this.lRestavracija.Location = new System.Drawing.Point(383, 99);
            this.lRestavracija.Margin = new System.Windows.Forms.Padding(0);
            this.lRestavracija.Name = "lRestavracija";
            this.lRestavracija.Size = new System.Drawing.Size(87, 42);
            this.lRestavracija.TabIndex = 7;
            this.lRestavracija.Tag = "RES";
            this.lRestavracija.MouseLeave += new System.EventHandler(this.modul_MouseLeave);
            this.lRestavracija.Click += new System.EventHandler(this.modul_Click);
            this.lRestavracija.MouseEnter += new System.EventHandler(this.modul_MouseEnter);
            // 
            // lZdravstveniDom
            // 
            this.lZdravstveniDom.BackColor = System.Drawing.Color.Transparent;
            this.lZdravstveniDom.Location = new System.Drawing.Point(254, 99);
            this.lZdravstveniDom.Margin = new System.Windows.Forms.Padding(0);
            this.lZdravstveniDom.Name = "lZdravstveniDom";
            this.lZdravstveniDom.Size = new System.Drawing.Size(68, 59);
            this.lZdravstveniDom.TabIndex = 6;
            this.lZdravstveniDom.Tag = "ZDR";
            this.lZdravstveniDom.MouseLeave += new System.EventHandler(this.modul_MouseLeave);
            this.lZdravstveniDom.Click += new System.EventHandler(this.modul_Click);
            this.lZdravstveniDom.MouseEnter += new System.EventHandler(this.modul_MouseEnter);
            // 
            // lSola
            // 
            this.lSola.BackColor = System.Drawing.Color.Transparent;
            this.lSola.Location = new System.Drawing.Point(479, 131);
            this.lSola.Margin = new System.Windows.Forms.Padding(0);
            this.lSola.Name = "lSola";
            this.lSola.Size = new System.Drawing.Size(115, 51);
            this.lSola.TabIndex = 8;
            this.lSola.Tag = "SOD";
            this.lSola.MouseLeave += new System.EventHandler(this.modul_MouseLeave);
            this.lSola.Click += new System.EventHandler(this.modul_Click);
            this.lSola.MouseEnter += new System.EventHandler(this.modul_MouseEnter);
            // 
            // lBanka
            // 
            this.lBanka.BackColor = System.Drawing.Color.Transparent;
            this.lBanka.Location = new System.Drawing.Point(156, 143);
            this.lBanka.Margin = new System.Windows.Forms.Padding(0);
            this.lBanka.Name = "lBanka";
            this.lBanka.Size = new System.Drawing.Size(79, 83);
            this.lBanka.TabIndex = 5;
            this.lBanka.Tag = "BAN";
            this.lBanka.MouseLeave += new System.EventHandler(this.modul_MouseLeave);
            this.lBanka.Click += new System.EventHandler(this.modul_Click);
            this.lBanka.MouseEnter += new System.EventHandler(this.modul_MouseEnter);
            // 
            // lTempelj
            // 
            this.lTempelj.BackColor = System.Drawing.Color.Transparent;
            this.lTempelj.Location = new System.Drawing.Point(317, 132);
            this.lTempelj.Margin = new System.Windows.Forms.Padding(0);
            this.lTempelj.Name = "lTempelj";
            this.lTempelj.Size = new System.Drawing.Size(81, 90);
            this.lTempelj.TabIndex = 16;
            this.lTempelj.Tag = "TMP";
            this.lTempelj.MouseLeave += new System.EventHandler(this.modul_MouseLeave);
            this.lTempelj.Click += new System.EventHandler(this.modul_Click);
            this.lTempelj.MouseEnter += new System.EventHandler(this.modul_MouseEnter);
            // 
            // lUprava
            // 
            this.lUprava.BackColor = System.Drawing.Color.Transparent;
            this.lUprava.Location = new System.Drawing.Point(472, 199);
            this.lUprava.Margin = new System.Windows.Forms.Padding(0);
            this.lUprava.Name = "lUprava";
            this.lUprava.Size = new System.Drawing.Size(75, 53);
            this.lUprava.TabIndex = 15;
            this.lUprava.Tag = "UPR";
            this.lUprava.MouseLeave += new System.EventHandler(this.modul_MouseLeave);
            this.lUprava.Click += new System.EventHandler(this.modul_Click);
            this.lUprava.MouseEnter += new System.EventHandler(this.modul_MouseEnter);
            // 
            // lUra
            // 
            this.lUra.BackColor = System.Drawing.Color.Transparent;
            this.lUra.Location = new System.Drawing.Point(584, 160);
            this.lUra.Margin = new System.Windows.Forms.Padding(0);
            this.lUra.Name = "lUra";
            this.lUra.Size = new System.Drawing.Size(64, 87);
            this.lUra.TabIndex = 9;
            this.lUra.Tag = "EDC";
            this.lUra.MouseLeave += new System.EventHandler(this.modul_MouseLeave);
            this.lUra.Click += new System.EventHandler(this.modul_Click);
            this.lUra.MouseEnter += new System.EventHandler(this.modul_MouseEnter);
            // 
            // lStatisticniUrad
            // 
            this.lStatisticniUrad.BackColor = System.Drawing.Color.Transparent;
            this.lStatisticniUrad.Location = new System.Drawing.Point(58, 198);
            this.lStatisticniUrad.Margin = new System.Windows.Forms.Padding(0);
            this.lStatisticniUrad.Name = "lStatisticniUrad";
            this.lStatisticniUrad.Size = new System.Drawing.Size(91, 60);
            this.lStatisticniUrad.TabIndex = 4;
            this.lStatisticniUrad.Tag = "STA";
            this.lStatisticniUrad.MouseLeave += new System.EventHandler(this.modul_MouseLeave);
            this.lStatisticniUrad.Click += new System.EventHandler(this.modul_Click);
            this.lStatisticniUrad.MouseEnter += new System.EventHandler(this.modul_MouseEnter);
            // 
            // lMaticniUrad
            // 
            this.lMaticniUrad.BackColor = System.Drawing.Color.Transparent;
            this.lMaticniUrad.Location = new System.Drawing.Point(192, 231);
            this.lMaticniUrad.Margin = new System.Windows.Forms.Padding(0);
            this.lMaticniUrad.Name = "lMaticniUrad";
            this.lMaticniUrad.Size = new System.Drawing.Size(71, 58);
            this.lMaticniUrad.TabIndex = 17;
            this.lMaticniUrad.Tag = "MAT";
            this.lMaticniUrad.MouseLeave += new System.EventHandler(this.modul_MouseLeave);
            this.lMaticniUrad.Click += new System.EventHandler(this.modul_Click);
            this.lMaticniUrad.MouseEnter += new System.EventHandler(this.modul_MouseEnter);
            // 
            // lKavarna
            // 
            this.lKavarna.BackColor = System.Drawing.Color.Transparent;
            this.lKavarna.Location = new System.Drawing.Point(299, 236);
            this.lKavarna.Margin = new System.Windows.Forms.Padding(0);
            this.lKavarna.Name = "lKavarna";
            this.lKavarna.Size = new System.Drawing.Size(72, 57);
            this.lKavarna.TabIndex = 19;
            this.lKavarna.Tag = "KAV";
            this.lKavarna.MouseLeave += new System.EventHandler(this.modul_MouseLeave);
            this.lKavarna.Click += new System.EventHandler(this.modul_Click);
            this.lKavarna.MouseEnter += new System.EventHandler(this.modul_MouseEnter);
            // 
            // lPosta
            // 
            this.lPosta.BackColor = System.Drawing.Color.Transparent;
            this.lPosta.Location = new System.Drawing.Point(478, 264);
            this.lPosta.Margin = new System.Windows.Forms.Padding(0);
            this.lPosta.Name = "lPosta";
            this.lPosta.Size = new System.Drawing.Size(65, 46);
            this.lPosta.TabIndex = 14;
            this.lPosta.Tag = "POS";
            this.lPosta.MouseLeave += new System.EventHandler(this.modul_MouseLeave);
            this.lPosta.Click += new System.EventHandler(this.modul_Click);
            this.lPosta.MouseEnter += new System.EventHandler(this.modul_MouseEnter);
            // 
            // lPostniNabiralnik
            // 
            this.lPostniNabiralnik.BackColor = System.Drawing.Color.Transparent;
            this.lPostniNabiralnik.Location = new System.Drawing.Point(544, 276);
            this.lPostniNabiralnik.Margin = new System.Windows.Forms.Padding(0);
            this.lPostniNabiralnik.Name = "lPostniNabiralnik";
            this.lPostniNabiralnik.Size = new System.Drawing.Size(19, 34);
            this.lPostniNabiralnik.TabIndex = 13;
            this.lPostniNabiralnik.Tag = "PNR";
            this.lPostniNabiralnik.MouseLeave += new System.EventHandler(this.modul_MouseLeave);
            this.lPostniNabiralnik.Click += new System.EventHandler(this.modul_Click);
            this.lPostniNabiralnik.MouseEnter += new System.EventHandler(this.modul_MouseEnter);
            // 
            // lTiskarna
            // 
            this.lTiskarna.BackColor = System.Drawing.Color.Transparent;
            this.lTiskarna.Location = new System.Drawing.Point(587, 268);
            this.lTiskarna.Margin = new System.Windows.Forms.Padding(0);
            this.lTiskarna.Name = "lTiskarna";
            this.lTiskarna.Size = new System.Drawing.Size(104, 30);
            this.lTiskarna.TabIndex = 11;
            this.lTiskarna.Tag = "TIS";
            this.lTiskarna.MouseLeave += new System.EventHandler(this.modul_MouseLeave);
            this.lTiskarna.Click += new System.EventHandler(this.modul_Click);
            this.lTiskarna.MouseEnter += new System.EventHandler(this.modul_MouseEnter);
            // 
            // lTrgovina
            // 
            this.lTrgovina.BackColor = System.Drawing.Color.Transparent;
            this.lTrgovina.Location = new System.Drawing.Point(55, 272);
            this.lTrgovina.Margin = new System.Windows.Forms.Padding(0);
            this.lTrgovina.Name = "lTrgovina";
            this.lTrgovina.Size = new System.Drawing.Size(101, 41);
            this.lTrgovina.TabIndex = 3;
            this.lTrgovina.Tag = "TRG";
            this.lTrgovina.MouseLeave += new System.EventHandler(this.modul_MouseLeave);
            this.lTrgovina.Click += new System.EventHandler(this.modul_Click);
            this.lTrgovina.MouseEnter += new System.EventHandler(this.modul_MouseEnter);
            // 
            // lSova
            // 
            this.lSova.BackColor = System.Drawing.Color.Transparent;
            this.lSova.Location = new System.Drawing.Point(395, 284);
            this.lSova.Margin = new System.Windows.Forms.Padding(0);
            this.lSova.Name = "lSova";
            this.lSova.Size = new System.Drawing.Size(55, 63);
            this.lSova.TabIndex = 20;
            this.lSova.Tag = "MDS";
            this.lSova.MouseLeave += new System.EventHandler(this.modul_MouseLeave);
            this.lSova.Click += new System.EventHandler(this.modul_Click);
            this.lSova.MouseEnter += new System.EventHandler(this.modul_MouseEnter);
            // 
            // lOpravljivke
            // 
            this.lOpravljivke.BackColor = System.Drawing.Color.Transparent;
            this.lOpravljivke.Location = new System.Drawing.Point(228, 314);
            this.lOpravljivke.Margin = new System.Windows.Forms.Padding(0);
            this.lOpravljivke.Name = "lOpravljivke";
            this.lOpravljivke.Size = new System.Drawing.Size(73, 48);
            this.lOpravljivke.TabIndex = 18;
            this.lOpravljivke.Tag = "DOG";
            this.lOpravljivke.MouseLeave += new System.EventHandler(this.modul_MouseLeave);
            this.lOpravljivke.Click += new System.EventHandler(this.modul_Click);
            this.lOpravljivke.MouseEnter += new System.EventHandler(this.modul_MouseEnter);
            // 
            // lStadion
            // 
            this.lStadion.BackColor = System.Drawing.Color.Transparent;
            this.lStadion.Location = new System.Drawing.Point(492, 322);
            this.lStadion.Margin = new System.Windows.Forms.Padding(0);
            this.lStadion.Name = "lStadion";
            this.lStadion.Size = new System.Drawing.Size(169, 74);
            this.lStadion.TabIndex = 12;
            this.lStadion.Tag = "NPZ";
            this.lStadion.MouseLeave += new System.EventHandler(this.modul_MouseLeave);
            this.lStadion.Click += new System.EventHandler(this.modul_Click);
            this.lStadion.MouseEnter += new System.EventHandler(this.modul_MouseEnter);
            // 
            // lZelezniskaPostaja
            // 
            this.lZelezniskaPostaja.BackColor = System.Drawing.Color.Transparent;
            this.lZelezniskaPostaja.Location = new System.Drawing.Point(60, 325);
            this.lZelezniskaPostaja.Margin = new System.Windows.Forms.Padding(0);
            this.lZelezniskaPostaja.Name = "lZelezniskaPostaja";
            this.lZelezniskaPostaja.Size = new System.Drawing.Size(96, 64);
            this.lZelezniskaPostaja.TabIndex = 2;
            this.lZelezniskaPostaja.Tag = "ZEL";
            this.lZelezniskaPostaja.MouseLeave += new System.EventHandler(this.modul_MouseLeave);
            this.lZelezniskaPostaja.Click += new System.EventHandler(this.modul_Click);
            this.lZelezniskaPostaja.MouseEnter += new System.EventHandler(this.modul_MouseEnter);
            // 
            // lOblaki
            // 
            this.lOblaki.BackColor = System.Drawing.Color.Transparent;
            this.lOblaki.Location = new System.Drawing.Point(455, 38);
            this.lOblaki.Margin = new System.Windows.Forms.Padding(0);
            this.lOblaki.Name = "lOblaki";
            this.lOblaki.Size = new System.Drawing.Size(295, 60);
            this.lOblaki.TabIndex = 21;
            this.lOblaki.Click += new System.EventHandler(this.modul_Click);
            // 
            // lNaslov
            // 
            this.lNaslov.BackColor = System.Drawing.Color.Transparent;
            this.lNaslov.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lNaslov.Location = new System.Drawing.Point(20, 20);
            this.lNaslov.Margin = new System.Windows.Forms.Padding(20, 20, 0, 0);
            this.lNaslov.Name = "lNaslov";
            this.lNaslov.Size = new System.Drawing.Size(400, 16);
            this.lNaslov.TabIndex = 0;
            this.lNaslov.Text = "Naslov";
            this.lNaslov.Click += new System.EventHandler(this.modul_Click);
            // 
            // lOpis
            // 
            this.lOpis.BackColor = System.Drawing.Color.Transparent;
            this.lOpis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lOpis.Location = new System.Drawing.Point(20, 46);
            this.lOpis.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.lOpis.Name = "lOpis";
            this.lOpis.Size = new System.Drawing.Size(400, 200);
            this.lOpis.TabIndex = 1;
            this.lOpis.Text = "Opis";
            this.lOpis.Click += new System.EventHandler(this.modul_Click);
            // 
            // lUraKazalci
            // 
            this.lUraKazalci.Image = LoPolis.LoPolisMain.Properties.Resources.Mesto_ura_ozadje1;
            this.lUraKazalci.Location = new System.Drawing.Point(599, 188);
            this.lUraKazalci.Name = "lUraKazalci";
            this.lUraKazalci.Size = new System.Drawing.Size(22, 22);
            this.lUraKazalci.TabIndex = 10;
            this.lUraKazalci.Tag = "EDC";
            this.lUraKazalci.MouseLeave += new System.EventHandler(this.lUraKazalci_MouseLeave);
            this.lUraKazalci.Click += new System.EventHandler(this.modul_Click);
            this.lUraKazalci.MouseEnter += new System.EventHandler(this.lUraKazalci_MouseEnter);
            // 
            // ucMesto
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = LoPolis.LoPolisMain.Properties.Resources.Mesto_ozadje;
            this.Controls.Add(this.lSola);
            this.Controls.Add(this.lPostniNabiralnik);
            this.Controls.Add(this.lUraKazalci);
            this.Controls.Add(this.lUra);
            this.Controls.Add(this.lRestavracija);
            this.Controls.Add(this.lZdravstveniDom);
            this.Controls.Add(this.lZelezniskaPostaja);
            this.Controls.Add(this.lStadion);
            this.Controls.Add(this.lOpravljivke);
            this.Controls.Add(this.lSova);
            this.Controls.Add(this.lBanka);
            this.Controls.Add(this.lTempelj);
            this.Controls.Add(this.lTrgovina);
            this.Controls.Add(this.lOblaki);
            this.Controls.Add(this.lTiskarna);
            this.Controls.Add(this.lPosta);
            this.Controls.Add(this.lKavarna);
            this.Controls.Add(this.lMaticniUrad);
            this.Controls.Add(this.lStatisticniUrad);
            this.Controls.Add(this.lUprava);
            this.Controls.Add(this.lOpis);
            this.Controls.Add(this.lNaslov);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucMesto";
            this.Size = new System.Drawing.Size(750, 420);
            this.ResumeLayout(false);

        }
    }
}
