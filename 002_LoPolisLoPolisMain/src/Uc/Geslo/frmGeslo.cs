/*
 * Hosts a ucGeslo control under a message label in a fixed dialog and turns that control's button
 * clicks into the form's DialogResult before closing. KeyPreview lets the form see Return before
 * child controls do, and Return closes with OK only when ucGeslo.PreveriGeslo returns true.
 */
using System;
using System.Windows.Forms;

namespace LoPolis.LoPolisMain.Uc.Geslo
{
    /// <summary>
    /// Contains an instance of the Password class (aka ucGeslo) in a standard Form and provides
    /// it with handlers for user interface.
    /// </summary>
    public class frmGeslo : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lMessage;
        private ucGeslo ucGeslo;
        private FlowLayoutPanel flp;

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

        private void InitializeComponent()
        {
            this.lMessage = new System.Windows.Forms.Label();
            this.flp = new System.Windows.Forms.FlowLayoutPanel();
            this.ucGeslo = new LoPolis.LoPolisMain.Uc.Geslo.ucGeslo();
            this.flp.SuspendLayout();
            this.SuspendLayout();
            // 
            // lMessage
            // 
            this.lMessage.AutoSize = true;
            this.lMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lMessage.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lMessage.Location = new System.Drawing.Point(3, 0);
            this.lMessage.Margin = new System.Windows.Forms.Padding(3, 0, 0, 10);
            this.lMessage.Name = "lMessage";
            this.lMessage.Size = new System.Drawing.Size(13, 13);
            this.lMessage.TabIndex = 1;
            this.lMessage.Text = "/";
            // 
            // flp
            // 
            this.flp.AutoSize = true;
            this.flp.Controls.Add(this.lMessage);
            this.flp.Controls.Add(this.ucGeslo);
            this.flp.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flp.Location = new System.Drawing.Point(13, 13);
            this.flp.Name = "flp";
            this.flp.Size = new System.Drawing.Size(302, 229);
            this.flp.TabIndex = 3;
            // 
            // ucGeslo
            // 
            this.ucGeslo.AutoSize = true;
            this.ucGeslo.Location = new System.Drawing.Point(3, 26);
            this.ucGeslo.Name = "ucGeslo";
            this.ucGeslo.ShowButtonClose = true;
            this.ucGeslo.Size = new System.Drawing.Size(283, 200);
            this.ucGeslo.TabIndex = 2;
            // 
            // frmGeslo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(328, 255);
            this.ControlBox = false;
            this.Controls.Add(this.flp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGeslo";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Lo.Polis Nastavitve";
            this.Load += new System.EventHandler(this.frmGeslo_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmGeslo_KeyDown);
            this.flp.ResumeLayout(false);
            this.flp.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Message text
        /// </summary>
        public string Message { get { return lMessage.Text; } set { lMessage.Text = value; lMessage.Visible = lMessage.Text.Length > 0; } }

        /// <summary>
        /// Message is reset to an empty string so the label starts hidden, because the setter hides
        /// lMessage whenever its text is empty.
        /// </summary>
        public frmGeslo()
        {
            InitializeComponent();

            //init vars
            Message = "";

            ucGeslo.ButtonClick += new ucGeslo.ucGesloButtonClick(ucGeslo_ButtonClick);
        }

        private void ucGeslo_ButtonClick(DialogResult e)
        {
            this.DialogResult = e;
            this.Close();
        }

        private void frmGeslo_KeyDown(object sender, KeyEventArgs e)
        {
            // Return with a failed PreveriGeslo check does nothing, so the dialog stays open.
            if(e.KeyCode == Keys.Return)
                if(ucGeslo.PreveriGeslo())
                    ucGeslo_ButtonClick(DialogResult.OK);
        }

        private void frmGeslo_Load(object sender, EventArgs e)
        {
            // The designer's title is replaced at load time by the string resource.
            Text = Strings.Controls.LoPolisSettings;
        }
    }
}
