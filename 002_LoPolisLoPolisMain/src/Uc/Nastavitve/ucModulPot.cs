/*
 * Edits the launch executable path of one of two modules, bank or warehouse, picked by the
 * tree-node tag passed to Fill. Fill loads the stored path from SettingsManager into the text box
 * and the file-name label. The browse button fills both from an .exe dialog. Save writes the text
 * box to the setting matching the tag remembered by Fill, then calls Fill again, so Fill must run
 * before saving.
 */
using System;
using System.Windows.Forms;

using LoPolis.LoPolisMain.Common;

using System.IO;
using LoPolis.LoPolisMain.Enums;

namespace LoPolis.LoPolisMain.Uc.Nastavitve
{
    public partial class ucModulPot : UserControl
    {
        /// <summary>
        /// Tag from the last Fill call; bShrani_Click uses it to choose which setting to write.
        /// </summary>
        private NastavitveTreeViewNodeTag TagModul;

        public ucModulPot()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Module name used in captions; it stays as before for tags other than the two modules.
        /// </summary>
        private string Modul = "";

        public void Fill(NastavitveTreeViewNodeTag tag)
        {
            TagModul = tag;

            string pot = null;

            // Any other tag leaves pot null, so both fields are cleared.
            switch (tag)
            {
                case NastavitveTreeViewNodeTag.ModulBanka:
                    pot = SettingsManager.BankaPot;
                    Modul = Strings.Controls.Bank;
                    break;
                case NastavitveTreeViewNodeTag.ModulSkladisce:
                    pot = SettingsManager.SkladiscePot;
                    Modul = Strings.Controls.VOD;
                    break;
            }

            gbModulPot.Text = Strings.Controls.PathToTheBootFile + " " + Modul.ToUpper() + ":";
            ofd.Title = Strings.Controls.SelectFileToRun + " " + Modul;

            if (pot != null)
            {
                tbPot.Text = pot;
                lDatoteka.Text = Path.GetFileName(pot);
            }
            else
            {
                tbPot.Text = "";
                lDatoteka.Text = "";
            }
        }

        private void bDatoteka_Click(object sender, EventArgs e)
        {
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                tbPot.Text = ofd.FileName;
                lDatoteka.Text = Path.GetFileName(ofd.FileName);
            }
        }

        private void bShrani_Click(object sender, EventArgs e)
        {
            // The text is stored as typed, even when empty.
            switch (TagModul)
            {
                case NastavitveTreeViewNodeTag.ModulBanka:
                    SettingsManager.BankaPot = tbPot.Text;
                    break;
                case NastavitveTreeViewNodeTag.ModulSkladisce:
                    SettingsManager.SkladiscePot = tbPot.Text;
                    break;
            }

            MessageBox.Show(Strings.Controls.PathToTheFileIsSaved + ".", Strings.Controls.PathToTheBootFile + " " + Modul, MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Reloads from SettingsManager so the fields show the stored value.
            Fill(TagModul);

        }

        /// <summary>
        /// If Load fires after Fill, these generic texts replace the module caption and file name
        /// that Fill set.
        /// </summary>
        private void ucModulPot_Load(object sender, EventArgs e)
        {
            gbModulPot.Text = Strings.Controls.PathToTheBootFile;
            lDatoteka.Text = Strings.Controls.File;
            bDatoteka.Text = Strings.Controls.SelectFile;
            bShrani.Text = Strings.Controls.Save;
        }
    }
}
