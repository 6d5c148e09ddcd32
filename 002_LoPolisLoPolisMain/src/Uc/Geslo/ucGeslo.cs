/*
 * Lets a user change their password. The change button runs PreveriGeslo, which gathers every
 * validation problem into one message and, only when none remain, sends the encrypted new and old
 * passwords through cm.r.UporabGeslo. On success the three boxes are cleared and ButtonClick
 * subscribers receive DialogResult.OK. The close button stays hidden until ShowButtonClose is set,
 * and it raises DialogResult.Cancel. Label and button texts are replaced from Strings.Controls on
 * Load.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using LoPolis.LoPolisMain.Utils;

namespace LoPolis.LoPolisMain.Uc.Geslo {
    public partial class ucGeslo : UserControl {
        public delegate void ucGesloButtonClick(DialogResult e);
        private ucGesloButtonClick buttonClick;

        /// <summary>
        /// The synchronized accessors lock the instance while combining delegates, so concurrent
        /// subscribes and unsubscribes do not lose handlers.
        /// </summary>
        public event ucGesloButtonClick ButtonClick {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { buttonClick += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { buttonClick -= value; }
        }

        public bool ShowButtonClose {
            get {
                return this.bClose.Visible;
            }
            set {
                this.bClose.Visible = value;
            }
        }


        public ucGeslo() {
            InitializeComponent();
        }

        /// <summary>
        /// Raises ButtonClick; with no subscribers it does nothing.
        /// </summary>
        public void OnUcGesloButtonClick(DialogResult e) {
            if(buttonClick != null) {
                buttonClick(e);
            }
        }

        private void bGesloSpremeni_Click(object sender,EventArgs e) {
            if(PreveriGeslo()) {
                OnUcGesloButtonClick(DialogResult.OK);
            }
        }

        /// <summary>
        /// The checks do not stop at the first failure: an empty existing password plus a
        /// mismatched repeat gives two lines in a single message box. It returns true only when the
        /// call reports true.
        /// </summary>
        public bool PreveriGeslo() {
            string s = tbGesloStaro.Text.Trim();
            string n = tbGesloNovo.Text.Trim();
            string np = tbGesloNovoPonovno.Text.Trim();
            string bp = "";
            string gv = Common.Validation.ValidatePassword(n);

            if(s == "") {
                bp = bp + "- " + Strings.Errors.EnterTheExistingPassword + ".\r\n";
            }
            if(n == "") {
                bp = bp + "- " + Strings.Errors.EnterTheNewPassword + ".\r\n";
            }

            // gv holds ValidatePassword's own messages for the new password, appended as they are.
            if(gv != "") {
                bp += gv;
            }

            if(np == "") {
                bp = bp + "- " + Strings.Errors.EnterTheNewPasswordAgain + ".\r\n";
            }

            // The values are compared after trimming, so entries that differ only in surrounding
            // spaces count as matching.
            if(np != n) {
                bp = bp + "- " + Strings.Errors.PasswordDoNotMatch + ".\r\n";
            }

            if(bp != "") {
                MessageBox.Show(bp,Strings.Errors.Warning,MessageBoxButtons.OK,MessageBoxIcon.Error);
                return false;
            }

            string e = cm.ImageInfo(Properties.Resources.LoPolis_1);

            // Both passwords are encrypted with the same e. A null or false result is reported as
            // an incorrect existing password.
            object r = cm.r.UporabGeslo(cm.up.UporabID,cm.up.Z1,cm.up.Z2,Crypto.Encrypt(n,e),Crypto.Encrypt(s,e));
            if(r != null && (bool)r) {
                MessageBox.Show(Strings.Errors.PasswordIsChanged + ".",Strings.Errors.Warning,MessageBoxButtons.OK,MessageBoxIcon.Information);
                tbGesloStaro.Text = "";
                tbGesloNovo.Text = "";
                tbGesloNovoPonovno.Text = "";
                return true;
            }
            MessageBox.Show(Strings.Errors.ExistingPasswordIsIncorrect + ".",Strings.Errors.Warning,MessageBoxButtons.OK,MessageBoxIcon.Error);
            return false;
        }

        private void bClose_Click(object sender,EventArgs e) {
            OnUcGesloButtonClick(DialogResult.Cancel);
        }

        /// <summary>
        /// Runs on Load, so any text set in the designer is overwritten here.
        /// </summary>
        private void ucGeslo_Load(object sender,EventArgs e) {
            lGesloSpremeni_.Text = Strings.Controls.ChangePassword;
            lGesloStaro_.Text = Strings.Controls.ExistingPassword;
            lGesloNovo_.Text = Strings.Controls.NewPassword;
            lGesloNovoPonovno_.Text = Strings.Controls.RepeatNewPassword;
            lGesloNavodila_.Text = Strings.Controls.PasswordWarning;
            bGesloSpremeni.Text = Strings.Controls.Change;
            bClose.Text = Strings.Controls.CloseApplication;

        }


    }
}
