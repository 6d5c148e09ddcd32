/*
 * Shows a fixed dialog about one module, chosen by its ID. The dialog holds an icon found in
 * resources by name, the module's name and description from cm.Catalogue tables, and a
 * caller-supplied header line in the yellow band. The constructor builds the controls before Fill
 * writes into them. Fill also keeps the module's row from the file table in drReklama. That row
 * decides whether the presentation button shows, and GetFile later uses it to build a path, call
 * Updater.UpdateFile and open the file.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LoPolis.LoPolisMain.Common;
using LoPolis.LoPolisMain.Properties;
using LoPolis.LoPolisMain.Strings;

#endregion

namespace LoPolis.LoPolisMain.Uc.Reklama
{
    public class frmReklama : Form
    {
        /// <summary>
        /// Null when the module has no row in ModulReklamaDatoteka; then the button stays hidden
        /// and GetFile returns false.
        /// </summary>
        private DataRow drReklama;

        private IContainer components;
        private Panel pModul;
        private Panel pModulOzadje;
        private Label lModulNaziv;
        private Label lModulIkona;
        private Button bZapri;
        private Panel pIzobrazevanjeOzadje;
        private Button bPredstavitev;
        private Panel pRtf;
        private RichTextBox rtb;
        private Panel pIzobrazevanje;
        private Panel pOpozorilo;
        private Panel pOpozoriloOzadje;
        private Label lOpozorilo;

        public frmReklama(string ModulID, string HeaderText)
        {
            InitializeComponent();

            Fill(ModulID, HeaderText);
        }

        private void Fill(string ModulID, string HeaderText)
        {
            // ID "7" looks up resource "Navodila_7"; GetImage falls back to a placeholder image
            // when none exists.
            lModulIkona.Image = GetImage("Navodila_" + ModulID);

            var dr = cm.Catalogue.Moduli.Rows.Find(ModulID);
            lModulNaziv.Text = dr == null ? "" : dr["Ime"].ToString();

            var rows = cm.Catalogue.ModuliOpis.Select("ID = '" + ModulID + "'");
            // Only the first matching row is used; no row or a DBNull Opis clears the text box.
            if (rows == null || rows.Length == 0 || rows[0]["Opis"] == DBNull.Value)
            {
                rtb.Text = "";
            }
            else
            {
                // Opis is tried as RTF first; if the control rejects it, the same string is shown
                // as plain text.
                try
                {
                    rtb.Rtf = rows[0]["Opis"].ToString();
                }
                catch
                {
                    rtb.Text = rows[0]["Opis"].ToString();
                }
            }

            drReklama = cm.Catalogue.ModulReklamaDatoteka.Rows.Find(ModulID);
            if (drReklama == null)
                bPredstavitev.Visible = false;
            else
                bPredstavitev.Visible = true;
            lOpozorilo.Text = HeaderText;
        }

        private Image GetImage(string res)
        {
            var obj = Resources.ResourceManager.GetObject(res);

            if (obj != null)
            {
                return (Image)obj;
            }
            else
            {
                return Resources.Navodila_ni_slike;
            }
        }

        private void bZapri_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void bPredstavitev_Click(object sender, EventArgs e)
        {
            // False comes both from an absent file and from an exception already passed to the
            // shared handler, so the warning can follow an error report.
            if (!GetFile())
            {
                MessageBox.Show(Errors.FileIsNotCurrentlyPossibleToRun + ".", Errors.Warning, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }
        }

        private bool GetFile()
        {
            if (drReklama == null) return false;

            string file;

            try
            {
                if (drReklama["Pot"] != DBNull.Value)
                {
                    // Pot "Video" and Datoteka "a.mp4" give StartupPath\Video\a.mp4; with Pot
                    // DBNull the file sits directly under StartupPath.
                    file = Application.StartupPath + "\\" + drReklama["Pot"] + "\\" + drReklama["Datoteka"];
                }
                else
                {
                    file = Application.StartupPath + "\\" + drReklama["Datoteka"];
                }
                // Runs before the existence check, so the check sees whatever the update leaves on
                // disk.
                Updater.UpdateFile(drReklama);
                // If the file is absent, nothing opens and false brings the warning.
                if (File.Exists(file))
                {
                    // Starting a document path opens it with the program associated with its type.
                    Process.Start(file);
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                Program.Application_ThreadException(ex);
                return false;
            }
            return true;
        }

        private void frmReklama_Load(object sender, EventArgs e)
        {
            // Replaces the designer captions with localized strings.
            bPredstavitev.Text = Strings.Controls.ModulePresentation;
            bZapri.Text = Strings.Controls.Close;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(frmReklama));
            pModul = new Panel();
            pModulOzadje = new Panel();
            lModulNaziv = new Label();
            lModulIkona = new Label();
            bZapri = new Button();
            pIzobrazevanjeOzadje = new Panel();
            bPredstavitev = new Button();
            pRtf = new Panel();
            rtb = new RichTextBox();
            pIzobrazevanje = new Panel();
            pOpozorilo = new Panel();
            pOpozoriloOzadje = new Panel();
            lOpozorilo = new Label();
            pModul.SuspendLayout();
            pModulOzadje.SuspendLayout();
            pIzobrazevanjeOzadje.SuspendLayout();
            pRtf.SuspendLayout();
            pIzobrazevanje.SuspendLayout();
            pOpozorilo.SuspendLayout();
            pOpozoriloOzadje.SuspendLayout();
            SuspendLayout();
            // 
            // pModul
            // 
            pModul.BackColor = Color.Gainsboro;
            pModul.Controls.Add(pModulOzadje);
            pModul.Dock = DockStyle.Top;
            pModul.Location = new Point(0, 0);
            pModul.Margin = new Padding(0);
            pModul.Name = "pModul";
            pModul.Padding = new Padding(0, 0, 0, 1);
            pModul.Size = new Size(709, 61);
            pModul.TabIndex = 8;
            // 
            // pModulOzadje
            // 
            pModulOzadje.BackColor = SystemColors.Window;
            pModulOzadje.Controls.Add(lModulNaziv);
            pModulOzadje.Controls.Add(lModulIkona);
            pModulOzadje.Dock = DockStyle.Fill;
            pModulOzadje.Location = new Point(0, 0);
            pModulOzadje.Margin = new Padding(0);
            pModulOzadje.Name = "pModulOzadje";
            pModulOzadje.Padding = new Padding(5);
            pModulOzadje.Size = new Size(709, 60);
            pModulOzadje.TabIndex = 3;
            // 
            // lModulNaziv
            // 
            lModulNaziv.Dock = DockStyle.Fill;
            lModulNaziv.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 238);
            lModulNaziv.Location = new Point(75, 5);
            lModulNaziv.Margin = new Padding(0);
            lModulNaziv.Name = "lModulNaziv";
            lModulNaziv.Size = new Size(629, 50);
            lModulNaziv.TabIndex = 2;
            lModulNaziv.Text = "modul";
            lModulNaziv.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lModulIkona
            // 
            lModulIkona.Dock = DockStyle.Left;
            lModulIkona.ImageAlign = ContentAlignment.MiddleLeft;
            lModulIkona.Location = new Point(5, 5);
            lModulIkona.Margin = new Padding(0);
            lModulIkona.Name = "lModulIkona";
            lModulIkona.Padding = new Padding(5, 0, 5, 0);
            lModulIkona.Size = new Size(70, 50);
            lModulIkona.TabIndex = 1;
            // 
            // bZapri
            // 
            bZapri.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bZapri.BackColor = SystemColors.Control;
            bZapri.Location = new Point(599, 10);
            bZapri.Margin = new Padding(0);
            bZapri.Name = "bZapri";
            bZapri.Size = new Size(100, 26);
            bZapri.TabIndex = 1;
            bZapri.Text = "Zapri";
            bZapri.UseVisualStyleBackColor = false;
            bZapri.Click += bZapri_Click;
            // 
            // pIzobrazevanjeOzadje
            // 
            pIzobrazevanjeOzadje.BackColor = SystemColors.Window;
            pIzobrazevanjeOzadje.Controls.Add(bPredstavitev);
            pIzobrazevanjeOzadje.Controls.Add(bZapri);
            pIzobrazevanjeOzadje.Dock = DockStyle.Fill;
            pIzobrazevanjeOzadje.Location = new Point(0, 1);
            pIzobrazevanjeOzadje.Margin = new Padding(0);
            pIzobrazevanjeOzadje.Name = "pIzobrazevanjeOzadje";
            pIzobrazevanjeOzadje.Padding = new Padding(10);
            pIzobrazevanjeOzadje.Size = new Size(709, 46);
            pIzobrazevanjeOzadje.TabIndex = 6;
            // 
            // bPredstavitev
            // 
            bPredstavitev.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bPredstavitev.BackColor = SystemColors.Control;
            bPredstavitev.Cursor = Cursors.Hand;
            bPredstavitev.Location = new Point(9, 10);
            bPredstavitev.Margin = new Padding(0);
            bPredstavitev.Name = "bPredstavitev";
            bPredstavitev.Size = new Size(125, 26);
            bPredstavitev.TabIndex = 2;
            bPredstavitev.Text = "Predstavitev modula";
            bPredstavitev.UseVisualStyleBackColor = false;
            bPredstavitev.Visible = false;
            bPredstavitev.Click += bPredstavitev_Click;
            // 
            // pRtf
            // 
            pRtf.BackColor = SystemColors.Window;
            pRtf.Controls.Add(rtb);
            pRtf.Dock = DockStyle.Fill;
            pRtf.Location = new Point(0, 92);
            pRtf.Margin = new Padding(0);
            pRtf.Name = "pRtf";
            pRtf.Padding = new Padding(10);
            pRtf.Size = new Size(709, 436);
            pRtf.TabIndex = 9;
            // 
            // rtb
            // 
            rtb.BackColor = SystemColors.Window;
            rtb.BorderStyle = BorderStyle.None;
            rtb.Dock = DockStyle.Fill;
            rtb.Location = new Point(10, 10);
            rtb.Margin = new Padding(0);
            rtb.Name = "rtb";
            rtb.ReadOnly = true;
            rtb.ScrollBars = RichTextBoxScrollBars.Vertical;
            rtb.Size = new Size(689, 416);
            rtb.TabIndex = 2;
            rtb.Text = "";
            // 
            // pIzobrazevanje
            // 
            pIzobrazevanje.BackColor = Color.Gainsboro;
            pIzobrazevanje.Controls.Add(pIzobrazevanjeOzadje);
            pIzobrazevanje.Dock = DockStyle.Bottom;
            pIzobrazevanje.Location = new Point(0, 528);
            pIzobrazevanje.Margin = new Padding(0);
            pIzobrazevanje.Name = "pIzobrazevanje";
            pIzobrazevanje.Padding = new Padding(0, 1, 0, 0);
            pIzobrazevanje.Size = new Size(709, 47);
            pIzobrazevanje.TabIndex = 10;
            // 
            // pOpozorilo
            // 
            pOpozorilo.BackColor = Color.Gainsboro;
            pOpozorilo.Controls.Add(pOpozoriloOzadje);
            pOpozorilo.Dock = DockStyle.Top;
            pOpozorilo.Location = new Point(0, 61);
            pOpozorilo.Margin = new Padding(0);
            pOpozorilo.Name = "pOpozorilo";
            pOpozorilo.Padding = new Padding(0, 0, 0, 1);
            pOpozorilo.Size = new Size(709, 31);
            pOpozorilo.TabIndex = 11;
            // 
            // pOpozoriloOzadje
            // 
            pOpozoriloOzadje.BackColor = Color.LightYellow;
            pOpozoriloOzadje.Controls.Add(lOpozorilo);
            pOpozoriloOzadje.Dock = DockStyle.Fill;
            pOpozoriloOzadje.Location = new Point(0, 0);
            pOpozoriloOzadje.Margin = new Padding(0);
            pOpozoriloOzadje.Name = "pOpozoriloOzadje";
            pOpozoriloOzadje.Padding = new Padding(10, 5, 10, 5);
            pOpozoriloOzadje.Size = new Size(709, 30);
            pOpozoriloOzadje.TabIndex = 3;
            // 
            // lOpozorilo
            // 
            lOpozorilo.Dock = DockStyle.Fill;
            lOpozorilo.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 238);
            lOpozorilo.ForeColor = Color.Firebrick;
            lOpozorilo.Location = new Point(10, 5);
            lOpozorilo.Margin = new Padding(0);
            lOpozorilo.Name = "lOpozorilo";
            lOpozorilo.Size = new Size(689, 20);
            lOpozorilo.TabIndex = 3;
            lOpozorilo.Text = "Nimate pravice uporabljati ...";
            lOpozorilo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // frmReklama
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(709, 575);
            Controls.Add(pRtf);
            Controls.Add(pOpozorilo);
            Controls.Add(pModul);
            Controls.Add(pIzobrazevanje);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmReklama";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Lo.Polis";
            Load += frmReklama_Load;
            pModul.ResumeLayout(false);
            pModulOzadje.ResumeLayout(false);
            pIzobrazevanjeOzadje.ResumeLayout(false);
            pRtf.ResumeLayout(false);
            pIzobrazevanje.ResumeLayout(false);
            pOpozorilo.ResumeLayout(false);
            pOpozoriloOzadje.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
