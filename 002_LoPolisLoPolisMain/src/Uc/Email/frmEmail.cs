/*
 * A dialog that asks the user to enter a valid e-mail address. Save first checks the text with
 * cm.ValidateEmail, then writes it to one of two tables depending on cm.NewProgram, then closes.
 * Later closes without writing anything. On load the designer texts are replaced with localized
 * strings.
 */
#region Using direktive
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LoPolis.LoPolisMain;
using LoPolis.LoPolisMain.Struct;
#endregion

namespace LoPolis.LoPolisMain.Uc.Email {
    ///<summary>Obrazec za obvestilo in popravek uporabnikovega e-naslova.</summary>
    public class frmEmail : Form {
        private IContainer components;
        private Label lObvestilo_;
        private TextBox tbEmail;
        private Button bShrani;
        private Button bKasneje;
        private Label lEmail_;

        ///<summary>Konstruktor.</summary>
        public frmEmail() {
            InitializeComponent();
        }

        ///<summary>Shrani e-naslov in ga popravi v bazi.</summary>
        private void bShrani_Click(object sender, EventArgs e) {
            // Invalid input shows an error and returns without closing, so the user can correct
            // the address in the same dialog.
            if (!cm.ValidateEmail(tbEmail.Text)) {
                MessageBox.Show(Strings.Errors.InvalidEmail + ".", Strings.Errors.Warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // cm.NewProgram picks the table to update: dbo.Person is keyed by the person ID alone,
            // while Delavec needs both the institution ID and the worker ID.
            if (cm.NewProgram) {
                cm.db.Execute("UPDATE dbo.Person SET Email = @Eposta WHERE (PersonID = @PersonID);",
                              new Logos.Mediator.Parameter[] {
                                  new Logos.Mediator.Parameter("@Eposta", SqlDbType.VarChar, tbEmail.Text),
                                  new Logos.Mediator.Parameter("@PersonID", SqlDbType.Int, cm.up.PersonID)
                              });
            } else {
                cm.db.Execute("UPDATE Delavec SET Eposta = @Eposta WHERE (UstanovaID = @UstanovaID) AND (DelavecID = @DelavecID);",
                              new Logos.Mediator.Parameter[] {
                                  new Logos.Mediator.Parameter("@Eposta", SqlDbType.VarChar, tbEmail.Text),
                                  new Logos.Mediator.Parameter("@UstanovaID", SqlDbType.Int, cm.UstanovaID),
                                  new Logos.Mediator.Parameter("@DelavecID", SqlDbType.Int, cm.up.DelavecID)
                              });
            }

            // Close is reached only if Execute returns without throwing, so a failed update leaves
            // the dialog open.
            Close();
        }

        private void bKasneje_Click(object sender, EventArgs e) {
            // Closing here leaves the stored address unchanged.
            Close();
        }

        private void frmEmail_Load(object sender, EventArgs e) {
            // These assignments overwrite the texts set in InitializeComponent, so the designer
            // texts are never what the user sees.
            lObvestilo_.Text = Strings.Controls.InvalidEmail;
            lEmail_.Text = Strings.Controls.Email + ":";
            bShrani.Text = Strings.Controls.Save;
            bKasneje.Text = Strings.Controls.Later;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            lObvestilo_ = new Label();
            tbEmail = new TextBox();
            bShrani = new Button();
            bKasneje = new Button();
            lEmail_ = new Label();
            SuspendLayout();
            // 
            // lObvestilo_
            // 
            lObvestilo_.AutoSize = true;
            lObvestilo_.Location = new Point(10, 10);
            lObvestilo_.Margin = new Padding(0, 0, 0, 10);
            lObvestilo_.Name = "lObvestilo_";
            lObvestilo_.Size = new Size(237, 26);
            lObvestilo_.TabIndex = 1;
            lObvestilo_.Text = "Vaš e-naslov ni vpisan, ali pa je vpisan napačno.\r\nProsimo, vnesite vaš veljaven e-naslov.";
            // 
            // tbEmail
            // 
            tbEmail.Location = new Point(10, 64);
            tbEmail.Margin = new Padding(0, 0, 0, 10);
            tbEmail.Name = "tbEmail";
            tbEmail.Size = new Size(254, 20);
            tbEmail.TabIndex = 2;
            // 
            // bShrani
            // 
            bShrani.Image = Properties.Resources.potrdi_izberi;
            bShrani.ImageAlign = ContentAlignment.BottomLeft;
            bShrani.Location = new Point(10, 94);
            bShrani.Margin = new Padding(0, 0, 20, 0);
            bShrani.Name = "bShrani";
            bShrani.Padding = new Padding(5, 0, 5, 0);
            bShrani.Size = new Size(80, 23);
            bShrani.TabIndex = 3;
            bShrani.Text = "Shrani";
            bShrani.TextAlign = ContentAlignment.MiddleRight;
            bShrani.UseVisualStyleBackColor = true;
            bShrani.Click += new EventHandler(bShrani_Click);
            // 
            // bKasneje
            // 
            bKasneje.ImageAlign = ContentAlignment.BottomLeft;
            bKasneje.Location = new Point(184, 94);
            bKasneje.Margin = new Padding(0);
            bKasneje.Name = "bKasneje";
            bKasneje.Padding = new Padding(5, 0, 5, 0);
            bKasneje.Size = new Size(80, 23);
            bKasneje.TabIndex = 3;
            bKasneje.Text = "Kasneje";
            bKasneje.UseVisualStyleBackColor = true;
            bKasneje.Click += new EventHandler(bKasneje_Click);
            // 
            // lEmail_
            // 
            lEmail_.AutoSize = true;
            lEmail_.Location = new Point(10, 46);
            lEmail_.Margin = new Padding(0, 0, 0, 5);
            lEmail_.Name = "lEmail_";
            lEmail_.Size = new Size(50, 13);
            lEmail_.TabIndex = 1;
            lEmail_.Text = "e-naslov:";
            // 
            // frmEmail
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(274, 127);
            Controls.Add(bKasneje);
            Controls.Add(bShrani);
            Controls.Add(tbEmail);
            Controls.Add(lEmail_);
            Controls.Add(lObvestilo_);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmEmail";
            Padding = new Padding(10);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ShowIcon = false;
            Text = "Lo.Polis";
            Load += new EventHandler(frmEmail_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    } //class
} //namespace
