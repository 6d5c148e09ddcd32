/*
 * Shows one module package as an icon, a caption naming the package, and one child control for
 * each listed module ID found in the module catalogue. Fill repopulates the panel and can be
 * called again, because it removes the earlier module children before adding new ones. A click on
 * any child module is passed on through this control's own MestoClick event by way of
 * uc_ModulClick and ModulClick. Clicking the icon or the close label only hides the panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace LoPolis.LoPolisMain.Uc.Mesto
{
    public class ucModulDodatnaIzbira : UserControl
    {

        /// <summary>
        /// Backing delegate for MestoClick; the add and remove accessors are marked Synchronized,
        /// so subscribing and unsubscribing are serialized on this instance.
        /// </summary>
        private frmMain.ucMestoEventHandler MestoClickEvent;
        public event frmMain.ucMestoEventHandler MestoClick
        {
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                MestoClickEvent += value;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                MestoClickEvent -= value;
            }
        }

        /// <summary>
        /// Raises MestoClick only when someone has subscribed; with no subscribers the click is
        /// silently dropped.
        /// </summary>
        public virtual void ModulClick(ucMestoEventArgs e)
        {
            if ((MestoClickEvent != null))
            {
                MestoClickEvent(this, e);
            }
        }
        private IContainer components;
        private FlowLayoutPanel flp;
        private Label lIkona;
        private Label lOpomba;
        private Label lX;

        public ucModulDodatnaIzbira()
        {
            InitializeComponent();
        }
        public void Fill(string modul, Image ikona, string[] modulID)
        {
            // A null icon returns before anything changes, so the previous content stays on
            // screen.
            if (ikona == null) return;
            //clear modules
            for (int i = flp.Controls.Count; i > 0; i--)
            {
                Control ctrl = flp.Controls[i - 1];
                if (ctrl.GetType() == typeof(ucModulDodatnaIzbira_modul)) { flp.Controls.Remove(ctrl); ctrl.Dispose(); }
            }
            lIkona.Image = ikona;
            lIkona.Size = ikona.Size;
            lOpomba.Text = "";
            // Resetting Width lets AutoSize with GrowAndShrink shrink the control to fit the new
            // content instead of keeping a wider earlier size.
            Width = 0;
            lOpomba.Text = Strings.Controls.ModulePackage + " " + modul.ToUpper() + " " + Strings.Controls.YouHaveTheFollowingModules + ":";
            foreach (string modulid in modulID)
            {
                // Rows.Find looks the ID up by the table's primary key. IDs that are not in the
                // catalogue are skipped, and a repeated ID adds a second control.
                DataRow dr = cm.Catalogue.Moduli.Rows.Find(modulid);
                if (dr != null)
                {
                    ucModulDodatnaIzbira_modul uc = new ucModulDodatnaIzbira_modul();
                    // A literal backslash-n in the short description becomes a real line break.
                    uc.Fill(dr["Ime"].ToString(), dr["KratekOpis"].ToString().Replace(@"\n","\n"), dr["ModulID"].ToString());
                    uc.ModulClick += uc_ModulClick;
                    flp.Controls.Add(uc);
                }
            }

        }

        private void uc_ModulClick(object sender, ucMestoEventArgs e)
        {
            ModulClick(e);
        }

        #region events
        private void lX_Click(object sender, EventArgs e)
        {
            // The control is hidden, not disposed, so a later Fill can reuse it.
            Visible = false;
        }
        private void lIkona_Click(object sender, EventArgs e)
        {
            Visible = false;
        }
        #endregion
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.flp = new System.Windows.Forms.FlowLayoutPanel();
            this.lIkona = new System.Windows.Forms.Label();
            this.lOpomba = new System.Windows.Forms.Label();
            this.lX = new System.Windows.Forms.Label();
            this.flp.SuspendLayout();
            this.SuspendLayout();
            // 
            // flp
            // 
            this.flp.AutoSize = true;
            this.flp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flp.BackColor = System.Drawing.Color.White;
            this.flp.Controls.Add(this.lIkona);
            this.flp.Controls.Add(this.lOpomba);
            this.flp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flp.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flp.Location = new System.Drawing.Point(1, 1);
            this.flp.Margin = new System.Windows.Forms.Padding(0);
            this.flp.Name = "flp";
            this.flp.Padding = new System.Windows.Forms.Padding(20);
            this.flp.Size = new System.Drawing.Size(246, 105);
            this.flp.TabIndex = 3;
            // 
            // lIkona
            // 
            this.lIkona.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lIkona.Image = global::LoPolis.LoPolisMain.Properties.Resources.Mesto_restavracija;
            this.lIkona.Location = new System.Drawing.Point(20, 20);
            this.lIkona.Margin = new System.Windows.Forms.Padding(0);
            this.lIkona.Name = "lIkona";
            this.lIkona.Size = new System.Drawing.Size(88, 42);
            this.lIkona.TabIndex = 0;
            this.lIkona.Click += new System.EventHandler(this.lIkona_Click);
            // 
            // lOpomba
            // 
            this.lOpomba.AutoSize = true;
            this.lOpomba.Location = new System.Drawing.Point(20, 72);
            this.lOpomba.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.lOpomba.Name = "lOpomba";
            this.lOpomba.Size = new System.Drawing.Size(205, 13);
            this.lOpomba.TabIndex = 1;
            this.lOpomba.Text = "V paketu ??? so na voljo naslednji moduli:";
            this.lOpomba.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lX
            // 
            this.lX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lX.BackColor = System.Drawing.Color.White;
            this.lX.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lX.Image = global::LoPolis.LoPolisMain.Properties.Resources.preklici_brisi;
            this.lX.Location = new System.Drawing.Point(226, 6);
            this.lX.Margin = new System.Windows.Forms.Padding(5);
            this.lX.Name = "lX";
            this.lX.Size = new System.Drawing.Size(16, 16);
            this.lX.TabIndex = 4;
            this.lX.Click += new System.EventHandler(this.lX_Click);
            // 
            // ucModulDodatnaIzbira
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.LightBlue;
            this.Controls.Add(this.lX);
            this.Controls.Add(this.flp);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucModulDodatnaIzbira";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(248, 107);
            this.flp.ResumeLayout(false);
            this.flp.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

}
