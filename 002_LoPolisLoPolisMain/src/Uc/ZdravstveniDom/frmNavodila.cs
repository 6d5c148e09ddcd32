/*
 * Help window that hosts ucNavodila. At construction it reads the institution kind of
 * cm.UstanovaID and tells the control whether to list primary-school files.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Logos.Mediator;

namespace LoPolis.LoPolisMain.Uc.ZdravstveniDom
{
    /// <summary>
    /// Window of the ZDR building: the help files of the modules, listed by ucNavodila for the
    /// kind of the signed-in user's institution.
    /// </summary>
    public class frmNavodila : Form
    {
        private System.ComponentModel.IContainer components = null;
        private ucNavodila ucNavodila;

        public frmNavodila()
        {
            // The query runs in the constructor, so cm.db and cm.UstanovaID must be set before the
            // form is created.
            InitializeComponent();

            // UstanovaVrstaID 89 is a primary school (the same test as in ucSolskoLeto); any other
            // kind, or no row, gets the secondary-school files.
            object vrsta = cm.db.Scalar("SELECT UstanovaVrstaID FROM dbo.Ustanova WHERE (UstanovaID = @UstanovaID);",
                new Parameter("@UstanovaID", SqlDbType.Int, cm.UstanovaID));
            // The null and DBNull checks come before Convert, which would throw on DBNull.
            // Convert.ToInt32 accepts any numeric type the scalar returns.
            ucNavodila.Fill(vrsta != null && vrsta != DBNull.Value && Convert.ToInt32(vrsta) == 89);
        }

        private void frmNavodila_Load(object sender, EventArgs e)
        {
            Text = Strings.Controls.Help;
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
            this.ucNavodila = new LoPolis.LoPolisMain.Uc.ZdravstveniDom.ucNavodila();
            this.SuspendLayout();
            // 
            // ucNavodila
            // 
            this.ucNavodila.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucNavodila.Location = new System.Drawing.Point(0, 0);
            this.ucNavodila.Margin = new System.Windows.Forms.Padding(0);
            this.ucNavodila.Name = "ucNavodila";
            this.ucNavodila.Size = new System.Drawing.Size(800, 600);
            this.ucNavodila.TabIndex = 0;
            // 
            // frmNavodila
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.ucNavodila);
            this.Name = "frmNavodila";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pomoč";
            this.Load += new System.EventHandler(this.frmNavodila_Load);
            this.ResumeLayout(false);

        }
    }
}
