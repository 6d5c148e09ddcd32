/*
 * Lists the help documents for modules in a grid, filtered by institution type, with an icon on
 * each row. Fill builds a filtered copy of the catalogue's help table, adds an icon column and
 * binds the grid to it. A click on the link cell, or a double-click on a row, calls odpriNavodila.
 * That method builds the file path under the application folder, passes the row to
 * Updater.UpdateFile and starts the file if it exists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using LoPolis.LoPolisMain.Common;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;

namespace LoPolis.LoPolisMain.Uc.ZdravstveniDom
{
    public class ucNavodila: UserControl
    {
        private IContainer components;
        private DataGridView dgv;
        private DataGridViewImageColumn dgvcIkona;
        private DataGridViewTextBoxColumn dgvcModulNaziv;
        private DataGridViewTextBoxColumn dgvcDatoteka;
        private DataGridViewLinkColumn dgvcNavodila;
        #region constructor

        public ucNavodila()
        {
            InitializeComponent();
            // Columns come only from the designer and bind by DataPropertyName; without this, the
            // extra table columns, including Ikona, would appear as additional generated columns.
            dgv.AutoGenerateColumns = false;
        }
        #endregion
        #region interface

        public void Fill(bool osnovnaSola)
        {
            DataTable dt;
                if (osnovnaSola)
                {
                    // Keeps rows of type 89 and rows with no type, since ISNULL maps a null to -1.
                    // ToTable copies the rows, so adding Ikona below leaves the catalogue table
                    // unchanged.
                    DataView dv = new DataView(cm.Catalogue.ModulHELPdatoteka, "UstanovaVrstaID = 89 OR ISNULL(UstanovaVrstaID, -1) = -1", "", DataViewRowState.CurrentRows);
                    dt = dv.ToTable();
                }
                else
                {
                    DataView dv = new DataView(cm.Catalogue.ModulHELPdatoteka, "UstanovaVrstaID = 2 OR ISNULL(UstanovaVrstaID, -1) = -1", "", DataViewRowState.CurrentRows);
                    dt = dv.ToTable();
                }
            // Each row with an ID gets the resource image named "Navodila_" plus that ID; rows
            // without an ID keep a null icon.
            dt.Columns.Add("Ikona", typeof(System.Drawing.Image));
            for (int i = 0; i < dt.Rows.Count; i++)
                if (dt.Rows[i]["ID"] != DBNull.Value)
                    dt.Rows[i]["Ikona"] = cm.GetResourceImage("Navodila_" + dt.Rows[i]["ID"].ToString());
            dgv.DataSource = dt;
            dgv.Sort(dgvcModulNaziv, System.ComponentModel.ListSortDirection.Ascending);
        }




        #endregion


        private void dgv_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Index 3 is dgvcNavodila, the fourth column in AddRange; clicks on other content
            // cells do nothing.
            if (e.ColumnIndex == 3)
                    odpriNavodila(e.RowIndex);

        }

        private void dgv_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
                odpriNavodila(e.RowIndex);
        }

        private void odpriNavodila(int rowIndex)
        {
            try
            {
                DataRowView dr = ((DataRowView)dgv.Rows[rowIndex].DataBoundItem);
                // Example: Pot "Help" and Datoteka "a.pdf" give StartupPath\Help\a.pdf; a null Pot
                // gives StartupPath\a.pdf.
                string path = dr["Pot"] != DBNull.Value ? Application.StartupPath + "\\" + dr["Pot"].ToString() + "\\" + dr["Datoteka"].ToString() : Application.StartupPath + "\\" + dr["Datoteka"].ToString();
                // UpdateFile runs before the existence check, so the check sees the file as it is
                // after that call.
                Updater.UpdateFile(dr.Row);
                // A missing file is skipped without any message.
                if (File.Exists(path))
                    Process.Start(path);
            }
            catch (Exception exc)
            {
                // Any failure shows a warning to the user and then hands the exception to the
                // program's thread exception handler.
                MessageBox.Show(Strings.Errors.FileIsNotCurrentlyPossibleToRun + ".", Strings.Errors.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Program.Application_ThreadException(exc);
            }

        }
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

        private void InitializeComponent()
        {
            DataGridViewCellStyle dgvStyle;
            this.dgv = new System.Windows.Forms.DataGridView();
            this.dgvcIkona = new System.Windows.Forms.DataGridViewImageColumn();
            this.dgvcModulNaziv = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcDatoteka = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcNavodila = new System.Windows.Forms.DataGridViewLinkColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            //
            // dgv
            //
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.AllowUserToResizeColumns = false;
            this.dgv.AllowUserToResizeRows = false;
            this.dgv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgv.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.ColumnHeadersVisible = false;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcIkona,
            this.dgvcModulNaziv,
            this.dgvcDatoteka,
            this.dgvcNavodila});
            dgvStyle = new System.Windows.Forms.DataGridViewCellStyle();
            dgvStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dgvStyle.BackColor = System.Drawing.SystemColors.Window;
            dgvStyle.Font = new System.Drawing.Font("Arial", 9.75F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dgvStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            dgvStyle.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
            dgvStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dgvStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv.DefaultCellStyle = dgvStyle;
            this.dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv.GridColor = System.Drawing.Color.Silver;
            this.dgv.Location = new System.Drawing.Point(0,
0);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.RowHeadersVisible = false;
            this.dgv.RowTemplate.Height = 51;
            this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new System.Drawing.Size(800,
600);
            this.dgv.TabIndex = 1;
            this.dgv.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellDoubleClick);
            this.dgv.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellContentClick);
            //
            // dgvcIkona
            //
            this.dgvcIkona.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dgvcIkona.DataPropertyName = "Ikona";
            this.dgvcIkona.HeaderText = "Ikona";
            this.dgvcIkona.Name = "dgvcIkona";
            this.dgvcIkona.ReadOnly = true;
            this.dgvcIkona.Width = 60;
            //
            // dgvcModulNaziv
            //
            this.dgvcModulNaziv.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvcModulNaziv.DataPropertyName = "Modul";
            DataGridViewCellStyle style = new System.Windows.Forms.DataGridViewCellStyle();
            style.Padding = new Padding(5, 0, 5, 0);
            this.dgvcModulNaziv.DefaultCellStyle = style;
            this.dgvcModulNaziv.HeaderText = "Modul";
            this.dgvcModulNaziv.Name = "dgvcModulNaziv";
            this.dgvcModulNaziv.ReadOnly = true;
            this.dgvcModulNaziv.Width=5;
            //
            // dgvcDatoteka
            //
            this.dgvcDatoteka.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcDatoteka.DataPropertyName = "Datoteka";
            style = new System.Windows.Forms.DataGridViewCellStyle();
            style.Font = new System.Drawing.Font("Arial", 9.75F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            style.Padding = new Padding(5, 0, 5, 0);
            this.dgvcDatoteka.DefaultCellStyle = style;
            this.dgvcDatoteka.HeaderText = "Datoteka";
            this.dgvcDatoteka.Name = "dgvcDatoteka";
            this.dgvcDatoteka.ReadOnly = true;
            //
            // dgvcNavodila
            //
            this.dgvcNavodila.ActiveLinkColor = System.Drawing.Color.Firebrick;
            this.dgvcNavodila.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            style = new System.Windows.Forms.DataGridViewCellStyle();
            style.Font = new System.Drawing.Font("Arial", 9.75F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            style.Padding = new Padding(5, 0, 5, 0);
            this.dgvcNavodila.DefaultCellStyle = style;
            this.dgvcNavodila.HeaderText = "Navodila";
            this.dgvcNavodila.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.dgvcNavodila.LinkColor = System.Drawing.Color.OrangeRed;
            this.dgvcNavodila.Name = "dgvcNavodila";
            this.dgvcNavodila.ReadOnly = true;
            this.dgvcNavodila.Text = "Odpri navodila";
            this.dgvcNavodila.UseColumnTextForLinkValue = true;
            this.dgvcNavodila.VisitedLinkColor = System.Drawing.Color.OrangeRed;
            this.dgvcNavodila.Width = 5;
            //
            // ucNavodila
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F,
13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgv);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucNavodila";
            this.Size = new System.Drawing.Size(800,
600);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion
    }
}
