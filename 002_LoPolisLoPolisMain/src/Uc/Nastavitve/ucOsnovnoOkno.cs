/*
 * Settings panel that ties three radio-button pairs to flags on cm.frmMain. On load it copies the
 * flag values into the radios, then replaces the designer captions with Strings.Controls texts.
 * After that, each radio change writes straight back to cm.frmMain. Only one button per pair has a
 * CheckedChanged handler, which is enough because that button raises the event both when it
 * becomes checked and when its partner takes over.
 */
using System;
using System.Windows.Forms;

namespace LoPolis.LoPolisMain.Uc.Nastavitve
{
    public partial class ucOsnovnoOkno : UserControl
    {
        public ucOsnovnoOkno()
        {
            InitializeComponent();
        }

        private void rbOsnovnoOknoNacinPrikaza_CheckedChanged(object sender, EventArgs e)
        {
            // True when tiles are chosen, false when the illustration is chosen.
            cm.frmMain.ModulesAsTiles = rbOsnovnoOknoNacinPrikaza_Ploscice.Checked;
        }
        private void rbGlavnoOknoSkrivanje_CheckedChanged(object sender, EventArgs e)
        {
            cm.frmMain.allowWindowMinimized = rbOsnovnoOknoSkrivanje_DA.Checked;
        }
        private void rbOsnovnoOknoTaskBar_CheckedChanged(object sender, EventArgs e)
        {
            // The mapping is inverted: checking the "hide" button (_NE) sets hideWhenMinimized to
            // true.
            cm.frmMain.hideWhenMinimized = rbOsnovnoOknoTaskBar_NE.Checked;
        }

        private void ucOsnovnoOkno_Load(object sender, System.EventArgs e)
        {
            // Checking a radio below can raise the handlers above, which write the flag back from
            // the radios' current state.
            if (!cm.DesignMode)
            {

                if (cm.frmMain.ModulesAsTiles)
                {
                    rbOsnovnoOknoNacinPrikaza_Ploscice.Checked = true;
                }
                else
                {
                    rbOsnovnoOknoNacinPrikaza_Mesto.Checked = true;
                }
                if (cm.frmMain.allowWindowMinimized)
                {
                    rbOsnovnoOknoSkrivanje_DA.Checked = true;
                }
                else
                {
                    rbOsnovnoOknoSkrivanje_NE.Checked = true;
                }
                // A true hideWhenMinimized selects the "hide" button, matching the inverted
                // mapping in its handler.
                if (cm.frmMain.hideWhenMinimized)
                {
                    rbOsnovnoOknoTaskBar_NE.Checked = true;
                }
                else
                {
                    rbOsnovnoOknoTaskBar_DA.Checked = true;
                }

            }
            // translates
            gbOsnovnoOknoNacinPrikaza.Text = LoPolis.LoPolisMain.Strings.Controls.MainWindowShowModulesAs;
            // These assignments run outside the cm.DesignMode check, so the designer captions are
            // replaced in every case.
            rbOsnovnoOknoNacinPrikaza_Mesto.Text = LoPolis.LoPolisMain.Strings.Controls.Illustration;
            rbOsnovnoOknoNacinPrikaza_Ploscice.Text = LoPolis.LoPolisMain.Strings.Controls.Tiles;
            gbOsnovnoOknoSkrivanje.Text = LoPolis.LoPolisMain.Strings.Controls.MinimizeMainWindow;
            rbOsnovnoOknoSkrivanje_DA.Text = LoPolis.LoPolisMain.Strings.Controls.WhenIopenAnyModule;
            rbOsnovnoOknoSkrivanje_NE.Text = LoPolis.LoPolisMain.Strings.Controls.Never;
            gbOsnovnoOknoTaskBar.Text = LoPolis.LoPolisMain.Strings.Controls.MainWindowWhenMinimized;
            rbOsnovnoOknoTaskBar_DA.Text = LoPolis.LoPolisMain.Strings.Controls.ShowInTaskbar;
            rbOsnovnoOknoTaskBar_NE.Text = LoPolis.LoPolisMain.Strings.Controls.Hide;
        }
    }
}
