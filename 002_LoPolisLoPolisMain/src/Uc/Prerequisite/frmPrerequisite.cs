/*
 * Dialog that lists missing prerequisites in a read-only grid, with no headers and one row per
 * component. The grid binds to a copy of the passed table, and captions are localized on Load.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace LoPolis.LoPolisMain.Uc.Prerequisite
{
    /// <summary>
    /// Lists the components that PrerequisiteManager found missing: the picture from the Image
    /// column, the component name and its description.
    /// </summary>
    public class frmPrerequisite : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lOpis_;
        private DataGridView dgv;
        private DataGridViewImageColumn dgvcSlika;
        private DataGridViewTextBoxColumn dgvcNaziv;
        private DataGridViewTextBoxColumn dgvcOpis;
        private Button bZapri;

        /// <summary>
        /// The table must have the Image, LoPolisPrerequisiteName and
        /// LoPolisPrerequisiteDescription columns named by the designer's DataPropertyName values.
        /// A null table throws at Copy.
        /// </summary>
        public frmPrerequisite(DataTable manjkajoce)
        {
            InitializeComponent();
            // Only the designer columns are shown. A copy is bound because PrerequisiteManager
            // clears and refills its table on the next check.
            dgv.AutoGenerateColumns = false;
            dgv.DataSource = manjkajoce.Copy();
        }

        private void bZapri_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmPrerequisite_Load(object sender, EventArgs e)
        {
            // Load replaces the Slovenian designer texts with the localized Strings.
            Text = Strings.Controls.LoPolis;
            lOpis_.Text = Strings.Controls.MissingComponents + ":";
            bZapri.Text = Strings.Controls.Close;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// bZapri is both AcceptButton and CancelButton, so Enter and Escape close the form. The
        /// row height of 51 gives the zoomed image room.
        /// </summary>
        private void InitializeComponent()
        {
            this.lOpis_ = new System.Windows.Forms.Label();
            this.dgv = new System.Windows.Forms.DataGridView();
            this.dgvcSlika = new System.Windows.Forms.DataGridViewImageColumn();
            this.dgvcNaziv = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcOpis = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bZapri = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // lOpis_
            // 
            this.lOpis_.AutoSize = true;
            this.lOpis_.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lOpis_.Location = new System.Drawing.Point(10, 10);
            this.lOpis_.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.lOpis_.Name = "lOpis_";
            this.lOpis_.Size = new System.Drawing.Size(250, 13);
            this.lOpis_.TabIndex = 0;
            this.lOpis_.Text = "Manjkajoče komponente:";
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.AllowUserToResizeRows = false;
            this.dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgv.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgv.ColumnHeadersVisible = false;
            this.dgv.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.dgv.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
            this.dgv.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.dgv.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcSlika,
            this.dgvcNaziv,
            this.dgvcOpis});
            this.dgv.GridColor = System.Drawing.Color.Silver;
            this.dgv.Location = new System.Drawing.Point(10, 33);
            this.dgv.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.ReadOnly = true;
            this.dgv.RowHeadersVisible = false;
            this.dgv.RowTemplate.Height = 51;
            this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new System.Drawing.Size(480, 224);
            this.dgv.TabIndex = 1;
            // 
            // dgvcSlika
            // 
            this.dgvcSlika.DataPropertyName = "Image";
            this.dgvcSlika.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.dgvcSlika.Name = "dgvcSlika";
            this.dgvcSlika.Width = 60;
            // 
            // dgvcNaziv
            // 
            this.dgvcNaziv.DataPropertyName = "LoPolisPrerequisiteName";
            this.dgvcNaziv.DefaultCellStyle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.dgvcNaziv.Name = "dgvcNaziv";
            this.dgvcNaziv.Width = 170;
            // 
            // dgvcOpis
            // 
            this.dgvcOpis.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcOpis.DataPropertyName = "LoPolisPrerequisiteDescription";
            this.dgvcOpis.Name = "dgvcOpis";
            // 
            // bZapri
            // 
            this.bZapri.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapri.Location = new System.Drawing.Point(390, 267);
            this.bZapri.Margin = new System.Windows.Forms.Padding(0);
            this.bZapri.Name = "bZapri";
            this.bZapri.Size = new System.Drawing.Size(100, 23);
            this.bZapri.TabIndex = 2;
            this.bZapri.Text = "Zapri";
            this.bZapri.UseVisualStyleBackColor = true;
            this.bZapri.Click += new System.EventHandler(this.bZapri_Click);
            // 
            // frmPrerequisite
            // 
            this.AcceptButton = this.bZapri;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZapri;
            this.ClientSize = new System.Drawing.Size(500, 300);
            this.Controls.Add(this.lOpis_);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.bZapri);
            this.MinimizeBox = false;
            this.Name = "frmPrerequisite";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "LoPolis";
            this.Load += new System.EventHandler(this.frmPrerequisite_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
