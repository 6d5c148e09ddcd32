/*
 * A semi-transparent greeting window that shows the user's first name with a localized best-wishes
 * phrase. It closes when the label is clicked or when the 30-second timer first ticks. The label
 * auto-sizes and the form grows and shrinks with it, so the window fits the text.
 */
#region Using
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LoPolis.LoPolisMain.Properties;
using LoPolis.LoPolisMain.Struct;
#endregion

namespace LoPolis.LoPolisMain.Uc.RojstniDan {
    ///<summary>Obrazec, ki obvesti uporabnika o rojstnem dnevu.</summary>
    public class frmRojstniDan : Form {
        private IContainer components;
        private Label lBesedilo;
        private Timer t;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.lBesedilo = new System.Windows.Forms.Label();
            this.t = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lBesedilo
            // 
            this.lBesedilo.AutoSize = true;
            this.lBesedilo.BackColor = System.Drawing.Color.Transparent;
            this.lBesedilo.Font = new System.Drawing.Font("Georgia", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lBesedilo.ForeColor = System.Drawing.Color.Red;
            this.lBesedilo.Location = new System.Drawing.Point(10, 10);
            this.lBesedilo.Margin = new System.Windows.Forms.Padding(0);
            this.lBesedilo.Name = "lBesedilo";
            this.lBesedilo.Size = new System.Drawing.Size(22, 25);
            this.lBesedilo.TabIndex = 0;
            this.lBesedilo.Text = "/";
            this.lBesedilo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lBesedilo.Click += new System.EventHandler(this.lBesedilo_Click);
            // 
            // t
            // 
            this.t.Interval = 30000;
            this.t.Tick += new System.EventHandler(this.t_Tick);
            // 
            // frmRojstniDan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(200, 200);
            this.ControlBox = false;
            this.Controls.Add(this.lBesedilo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "fRojstniDan";
            this.Opacity = 0.8;
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        ///<summary>Konstruktor.</summary>
        public frmRojstniDan() {
            InitializeComponent();
            // The timer starts in the constructor, before the form is shown, so the 30 000 ms
            // count runs from construction.
            t.Start();
            Fill();
        }

        ///<summary>Na levi klik pritisnemo "Zapri".</summary>
        private void lBesedilo_Click(object sender, EventArgs e) {
            Close();
        }

        private void Fill() {
            // For example, with Ime "Ana" the text becomes "Ana, " + phrase + "!".
            lBesedilo.Text = cm.up.Ime + ", " + Strings.Controls.AllTheBest + "!"; // Vse najboljše!
        }

        private void t_Tick(object sender, EventArgs e) {
            Close();
        }
    } //class
} //namespace
