/*
 * A clickable row that shows a module's name above its description. Fill stores the ID and sets
 * both labels. Clicks on the control, its panel and both labels all go to one handler, which
 * raises ModulClick with the stored ID.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace LoPolis.LoPolisMain.Uc.Mesto
{
    /// <summary>
    /// One module row of ucModulDodatnaIzbira: the module name over its short description. A
    /// click anywhere on the row raises ModulClick with the module ID.
    /// </summary>
    public class ucModulDodatnaIzbira_modul : UserControl
    {
        public event frmMain.ucMestoEventHandler ModulClick;

        private IContainer components = null;
        private FlowLayoutPanel flp;
        private Label lIme;
        private Label lOpis;
        /// <summary>
        /// Null until Fill runs, so a click before Fill raises ModulClick with a null ID.
        /// </summary>
        private string modulID;

        public ucModulDodatnaIzbira_modul()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Can be called again; each call overwrites the ID and both texts.
        /// </summary>
        public void Fill(string ime, string opis, string modulID)
        {
            this.modulID = modulID;
            lIme.Text = ime;
            lOpis.Text = opis;
        }

        #region events
        private void modul_Click(object sender, EventArgs e)
        {
            // With no subscriber the click is dropped.
            if (ModulClick != null)
            {
                ModulClick(this, new ucMestoEventArgs(modulID));
            }
        }
        #endregion
        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each child's Click is wired separately because a click on a child control does not raise
        /// the parent's Click. lOpis wraps at width 400, and its height 0 leaves height unlimited.
        /// </summary>
        private void InitializeComponent()
        {
            this.flp = new System.Windows.Forms.FlowLayoutPanel();
            this.lIme = new System.Windows.Forms.Label();
            this.lOpis = new System.Windows.Forms.Label();
            this.flp.SuspendLayout();
            this.SuspendLayout();
            // 
            // flp
            // 
            this.flp.AutoSize = true;
            this.flp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flp.Controls.Add(this.lIme);
            this.flp.Controls.Add(this.lOpis);
            this.flp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flp.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flp.Location = new System.Drawing.Point(0, 0);
            this.flp.Margin = new System.Windows.Forms.Padding(0);
            this.flp.Name = "flp";
            this.flp.Size = new System.Drawing.Size(200, 39);
            this.flp.TabIndex = 0;
            this.flp.Click += new System.EventHandler(this.modul_Click);
            // 
            // lIme
            // 
            this.lIme.AutoSize = true;
            this.lIme.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lIme.Location = new System.Drawing.Point(0, 0);
            this.lIme.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.lIme.Name = "lIme";
            this.lIme.Size = new System.Drawing.Size(45, 16);
            this.lIme.TabIndex = 0;
            this.lIme.Text = "Modul";
            this.lIme.Click += new System.EventHandler(this.modul_Click);
            // 
            // lOpis
            // 
            this.lOpis.AutoSize = true;
            this.lOpis.Location = new System.Drawing.Point(0, 21);
            this.lOpis.Margin = new System.Windows.Forms.Padding(0);
            this.lOpis.MaximumSize = new System.Drawing.Size(400, 0);
            this.lOpis.Name = "lOpis";
            this.lOpis.Size = new System.Drawing.Size(28, 13);
            this.lOpis.TabIndex = 1;
            this.lOpis.Text = "Opis";
            this.lOpis.Click += new System.EventHandler(this.modul_Click);
            // 
            // ucModulDodatnaIzbira_modul
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.flp);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.Name = "ucModulDodatnaIzbira_modul";
            this.Size = new System.Drawing.Size(200, 39);
            this.Click += new System.EventHandler(this.modul_Click);
            this.flp.ResumeLayout(false);
            this.flp.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
