/*
 * Settings dialog with a tree of sections on the left and, on the right, panels that all fill the
 * same area, so picking a node only brings its panel to the front. The constructor builds the
 * tree's image list and may remove the school-year node. Load replaces the node and button texts
 * with localized strings. Closing writes three window options from cm.frmMain back to
 * SettingsManager, and school-year changes from the inner panel are passed on through this form's
 * own SolskoLetoSprememba event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LoPolis.LoPolisMain.Common;
using LoPolis.LoPolisMain.Enums;

namespace LoPolis.LoPolisMain.Uc.Nastavitve
{
    public partial class frmNastavitve : Form
    {
        public delegate void SolskoLetoSpremembaHandler(string solskoLeto);
        public event SolskoLetoSpremembaHandler SolskoLetoSprememba;
        ImageList il;

        public frmNastavitve()
        {
            InitializeComponent();
            // Images are added in the order of the ImageIndex values the designer gives the nodes:
            // 0 main window, 1 user, 2 bank, 3 goods module, 4 school year.
            il = new ImageList();
            il.ImageSize = new System.Drawing.Size(24, 24);
            il.ColorDepth = ColorDepth.Depth16Bit;
            il.Images.Add(LoPolisMain.Properties.Resources.ilMesto);
            // ilDelavecZ is used when Spol equals "Ž", and ilDelavecM otherwise.
            if (!cm.DesignMode)
                il.Images.Add(cm.up.Spol == "Ž" ? LoPolisMain.Properties.Resources.ilDelavecZ : LoPolisMain.Properties.Resources.ilDelavecM);
            il.Images.Add(LoPolisMain.Properties.Resources.ilBanka);
            il.Images.Add(LoPolisMain.Properties.Resources.ilRestavracija);
            il.Images.Add(LoPolisMain.Properties.Resources.ilSolskoLeto);
            tvMain.ImageList = il;
            // Glede na pravice uporabnika lahko skrejemo posamezne module
            if (!cm.ModulPravica("SLT"))
            {
                // A copy of the nodes, so removing one does not change the collection being walked.
                foreach (TreeNode tn in new System.Collections.ArrayList(tvMain.Nodes))
                    if (tn.Name == "tvnSolskoLeto")
                        tvMain.Nodes.Remove(tn);
            }
        }

        private void tvMain_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Each node's Tag holds its number as a string, such as "4" for the school-year node,
            // and is converted to a byte below.
            if (e.Node.Tag == null)
                return;

            if (Convert.ToByte(e.Node.Tag) == (byte)NastavitveTreeViewNodeTag.OsnovnoOkno)
            {
                // Prikazi MainWindow nastavitve
                this.ucOsnovnoOkno.BringToFront();
            }

            if (Convert.ToByte(e.Node.Tag) == (byte)NastavitveTreeViewNodeTag.Uporabnik)
            {
                // Prikazi User nastavitve
                this.ucUporabnik.BringToFront();
            }

            // The bank and goods nodes share one panel, which Fill reloads for the section that
            // was picked.
            if (Convert.ToByte(e.Node.Tag) == (byte)NastavitveTreeViewNodeTag.ModulBanka || Convert.ToByte(e.Node.Tag) == (byte)NastavitveTreeViewNodeTag.ModulSkladisce)
            {
                this.ucModulPot.BringToFront();
                this.ucModulPot.Fill((NastavitveTreeViewNodeTag)Convert.ToByte(e.Node.Tag));
            }

            if (Convert.ToByte(e.Node.Tag) == (byte)NastavitveTreeViewNodeTag.SolskoLeto)
            {
                // Prikazi SchoolYear nastavitve
                this.ucSolskoLeto.BringToFront();
            }
        }

        private void bClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void fNastavitve_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whether it comes from the Close button or the window frame.
            SettingsManager.ModulesAsTiles = cm.frmMain.ModulesAsTiles;
            SettingsManager.AllowWindowMinimized = cm.frmMain.allowWindowMinimized;
            SettingsManager.HideWhenMinimized = cm.frmMain.hideWhenMinimized;
        }

        private void ucSolskoLeto_SolskoLetoSprememba(string solskoLeto)
        {
            // Passes the change on unchanged, and nothing happens when no handler is attached.
            if (SolskoLetoSprememba != null)
                SolskoLetoSprememba(solskoLeto);
        }

        private void frmNastavitve_Load(object sender, EventArgs e)
        {
            bClose.Text = Strings.Controls.Close;
            Text = Strings.Controls.LoPolisSettings;

            tvnOsnovnoOkno.Text = Strings.Controls.MainWindow;
            tvnUporabnik.Text = Strings.Controls.User;
            tvnSolskoLeto.Text = Strings.Controls.SchoolYear;
            tvnBanka.Text = Strings.Controls.Bank;
            // The goods node is titled with the Restaurant string.
            tvnSkladisce.Text = Strings.Controls.Restaurant;
        }   
    }
}
