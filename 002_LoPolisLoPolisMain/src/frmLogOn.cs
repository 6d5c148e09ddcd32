/*
 * Sign-in dialog. Prijavi checks the two fields, calls cm.Prijava and retries at most once with
 * the token overwritten. The confirm button closes the dialog with OK only when Prijavi returns
 * true. Cancel needs no handler because its button carries DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using LoPolis.LoPolisMain.Enums;

namespace LoPolis.LoPolisMain
{
    /// <summary>
    /// Sign-in dialog shown by Program when the launcher was not started with sign-in arguments.
    /// It closes with OK only after cm.Prijava succeeds.
    /// </summary>
    public class frmLogOn : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lUporabnik_;
        private TextBox tbUporabnik;
        private Label lGeslo_;
        private TextBox tbGeslo;
        private Button bPotrdi;
        private Button bPreklici;

        public frmLogOn()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Signs in with the typed user name and password. Empty fields are reported together in
        /// one warning and the server is not called. When the server reports a session that is
        /// still open elsewhere (PrepisiZeton), its message is the question: Yes repeats the
        /// sign-in once with the token overwritten.
        /// </summary>
        internal bool Prijavi()
        {
            // The user name is sent trimmed. The password is checked trimmed but sent as typed, so
            // an all-space password counts as empty.
            string uporabnik = tbUporabnik.Text.Trim();
            string bp = "";

            if (uporabnik == "")
            {
                bp = bp + "- " + Strings.Errors.EnterTheUserName + ".\r\n";
            }
            if (tbGeslo.Text.Trim() == "")
            {
                bp = bp + "- " + Strings.Errors.EnterThePassword + ".\r\n";
            }
            if (bp != "")
            {
                MessageBox.Show(bp, Strings.Errors.Warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Focus goes to the first empty field, the user name before the password.
                if (uporabnik == "")
                    tbUporabnik.Focus();
                else
                    tbGeslo.Focus();
                return false;
            }

            MsgAction? id;
            string msg;
            // The first attempt never overwrites the token; only the Yes answer below sets this.
            bool prepisiZeton = false;

            // Runs at most twice. Example: the server answers PrepisiZeton, the user picks Yes,
            // and the second pass sends true. If the second pass fails again, prepisiZeton is
            // already true, so even PrepisiZeton takes the else branch and is shown as a plain
            // warning.
            while (true)
            {
                try
                {
                    if (cm.Prijava(uporabnik, tbGeslo.Text, prepisiZeton, out id, out msg))
                        return true;
                }
                catch (Exception ex)
                {
                    // Program attaches its exception handler only after sign-in, so a broken
                    // connection is reported here and the dialog stays open.
                    id = null;
                    msg = Strings.Errors.CantLogin + ".\r\n" + ex.Message;
                }

                // A failure without text, or an exception message that is empty, still gets a
                // generic sign-in error.
                if (String.IsNullOrEmpty(msg))
                    msg = Strings.Errors.CantLogin + ".";

                // Answering No falls through to the failure path below without a further message.
                if (id == MsgAction.PrepisiZeton && !prepisiZeton)
                {
                    if (MessageBox.Show(msg, Strings.Errors.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        prepisiZeton = true;
                        continue;
                    }
                }
                else
                {
                    MessageBox.Show(msg, Strings.Errors.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                // The password is selected so that retyping replaces it; the dialog stays open.
                tbGeslo.SelectAll();
                tbGeslo.Focus();
                return false;
            }
        }

        private void bPotrdi_Click(object sender, EventArgs e)
        {
            if (Prijavi())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Localized captions replace the designer's Slovenian defaults.
        /// </summary>
        private void frmLogOn_Load(object sender, EventArgs e)
        {
            Text = Strings.Controls.LoPolis;
            lUporabnik_.Text = Strings.Controls.User + ":";
            lGeslo_.Text = Strings.Controls.Password + ":";
            bPotrdi.Text = Strings.Controls.Confirm;
            bPreklici.Text = Strings.Controls.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lUporabnik_ = new System.Windows.Forms.Label();
            this.tbUporabnik = new System.Windows.Forms.TextBox();
            this.lGeslo_ = new System.Windows.Forms.Label();
            this.tbGeslo = new System.Windows.Forms.TextBox();
            this.bPotrdi = new System.Windows.Forms.Button();
            this.bPreklici = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lUporabnik_
            // 
            this.lUporabnik_.AutoSize = true;
            this.lUporabnik_.Location = new System.Drawing.Point(10, 10);
            this.lUporabnik_.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.lUporabnik_.Name = "lUporabnik_";
            this.lUporabnik_.Size = new System.Drawing.Size(58, 13);
            this.lUporabnik_.TabIndex = 0;
            this.lUporabnik_.Text = "Uporabnik:";
            // 
            // tbUporabnik
            // 
            this.tbUporabnik.Location = new System.Drawing.Point(10, 28);
            this.tbUporabnik.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.tbUporabnik.Name = "tbUporabnik";
            this.tbUporabnik.Size = new System.Drawing.Size(210, 20);
            this.tbUporabnik.TabIndex = 1;
            // 
            // lGeslo_
            // 
            this.lGeslo_.AutoSize = true;
            this.lGeslo_.Location = new System.Drawing.Point(10, 58);
            this.lGeslo_.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.lGeslo_.Name = "lGeslo_";
            this.lGeslo_.Size = new System.Drawing.Size(37, 13);
            this.lGeslo_.TabIndex = 2;
            this.lGeslo_.Text = "Geslo:";
            // 
            // tbGeslo
            // 
            this.tbGeslo.Location = new System.Drawing.Point(10, 76);
            this.tbGeslo.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.tbGeslo.Name = "tbGeslo";
            this.tbGeslo.Size = new System.Drawing.Size(210, 20);
            this.tbGeslo.TabIndex = 3;
            this.tbGeslo.UseSystemPasswordChar = true;
            // 
            // bPotrdi
            // 
            this.bPotrdi.Image = global::LoPolis.LoPolisMain.Properties.Resources.potrdi_izberi;
            this.bPotrdi.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.bPotrdi.Location = new System.Drawing.Point(10, 106);
            this.bPotrdi.Margin = new System.Windows.Forms.Padding(0);
            this.bPotrdi.Name = "bPotrdi";
            this.bPotrdi.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.bPotrdi.Size = new System.Drawing.Size(90, 23);
            this.bPotrdi.TabIndex = 4;
            this.bPotrdi.Text = "potrdi";
            this.bPotrdi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPotrdi.UseVisualStyleBackColor = true;
            this.bPotrdi.Click += new System.EventHandler(this.bPotrdi_Click);
            // 
            // bPreklici
            // 
            this.bPreklici.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bPreklici.Image = global::LoPolis.LoPolisMain.Properties.Resources.preklici_brisi;
            this.bPreklici.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.bPreklici.Location = new System.Drawing.Point(130, 106);
            this.bPreklici.Margin = new System.Windows.Forms.Padding(0);
            this.bPreklici.Name = "bPreklici";
            this.bPreklici.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.bPreklici.Size = new System.Drawing.Size(90, 23);
            this.bPreklici.TabIndex = 5;
            this.bPreklici.Text = "prekliči";
            this.bPreklici.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPreklici.UseVisualStyleBackColor = true;
            // 
            // frmLogOn
            // 
            this.AcceptButton = this.bPotrdi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bPreklici;
            this.ClientSize = new System.Drawing.Size(230, 139);
            this.Controls.Add(this.lUporabnik_);
            this.Controls.Add(this.tbUporabnik);
            this.Controls.Add(this.lGeslo_);
            this.Controls.Add(this.tbGeslo);
            this.Controls.Add(this.bPotrdi);
            this.Controls.Add(this.bPreklici);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLogOn";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LoPolis";
            this.Load += new System.EventHandler(this.frmLogOn_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
