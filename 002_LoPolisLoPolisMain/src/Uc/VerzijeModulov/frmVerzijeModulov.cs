/*
 * Builds a read-only report of the file versions of the .exe and .dll files in the running
 * program's folder. The constructor calls fill, which loads a file-to-module mapping from the
 * database and labels each matching exe with its module name. It sorts each section alphabetically
 * and puts the whole report into the text box. Load then localizes the window title and the button
 * text.
 */
#region Using direktive
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LoPolis.LoPolisMain;
using LoPolis.LoPolisMain.Struct;
using LoPolis.LoPolisMain.Enums;
#endregion

namespace LoPolis.LoPolisMain.Uc.VerzijeModulov {
    ///<summary>Obrazec, ki prikazuje verzije modulov, ki se uporabljajo.</summary>
    public class frmVerzijeModulov : Form {
        private IContainer components;
        private TextBox tbVerzijeModulov;
        private Button btnZapri;

        ///<summary>Konstruktor.</summary>
        public frmVerzijeModulov() {
            InitializeComponent();
            fill();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.tbVerzijeModulov = new System.Windows.Forms.TextBox();
            this.btnZapri = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbVerzijeModulov
            // 
            this.tbVerzijeModulov.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbVerzijeModulov.BackColor = System.Drawing.Color.White;
            this.tbVerzijeModulov.Location = new System.Drawing.Point(10, 10);
            this.tbVerzijeModulov.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.tbVerzijeModulov.Multiline = true;
            this.tbVerzijeModulov.Name = "tbVerzijeModulov";
            this.tbVerzijeModulov.ReadOnly = true;
            this.tbVerzijeModulov.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbVerzijeModulov.Size = new System.Drawing.Size(374, 322);
            this.tbVerzijeModulov.TabIndex = 0;
            // 
            // btnZapri
            // 
            this.btnZapri.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZapri.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnZapri.Location = new System.Drawing.Point(284, 342);
            this.btnZapri.Margin = new System.Windows.Forms.Padding(0);
            this.btnZapri.Name = "btnZapri";
            this.btnZapri.Size = new System.Drawing.Size(100, 23);
            this.btnZapri.TabIndex = 3;
            this.btnZapri.Text = "Zapri";
            this.btnZapri.UseVisualStyleBackColor = true;
            this.btnZapri.Click += new System.EventHandler(this.btnZapri_Click);
            // 
            // frmVerzijeModulov
            // 
            this.AcceptButton = this.btnZapri;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 375);
            this.Controls.Add(this.btnZapri);
            this.Controls.Add(this.tbVerzijeModulov);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmVerzijeModulov";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Verzije modulov";
            this.Load += new System.EventHandler(this.frmVerzijeModulov_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        ///<summary>Izpolni polja.</summary>
        private void fill() {
            string podatki = "";

            // Scans the folder of the running executable, not the current working directory.
            DirectoryInfo dirInfo = new DirectoryInfo(System.IO.Path.GetDirectoryName(Application.ExecutablePath));

            // The table t serves only as a lookup from file name to ModulID. The Tip filter keeps
            // only rows of the two exe types.
            DataTable t = cm.db.GetDataTable("SELECT     dbo._LoPolisModulDatoteka.ModulID, dbo._LoPolisDatoteka.Datoteka\r\n" +
                                             "FROM         dbo._LoPolisDatoteka INNER JOIN\r\n" +
                                             "                      dbo._LoPolisModulDatoteka ON dbo._LoPolisDatoteka.DatotekaID = dbo._LoPolisModulDatoteka.DatotekaID\r\n" +
                                             "WHERE     (dbo._LoPolisModulDatoteka.Tip = @Exe) OR\r\n" +
                                             "                      (dbo._LoPolisModulDatoteka.Tip = @Exe2);",
                                             new Logos.Mediator.Parameter[] {
                                                 new Logos.Mediator.Parameter("@Exe", SqlDbType.TinyInt, (byte)LoPolisModulDatotekaTip.Exe),
                                                 new Logos.Mediator.Parameter("@Exe2", SqlDbType.TinyInt, (byte)LoPolisModulDatotekaTip.Exe2)
                                             },
                                             "t");

            podatki += "EXE\r\n—————\r\n";
            FileInfo[] files = dirInfo.GetFiles("*.exe");
            //sortirano po imenu

            List<string> sl = new List<string>();
            foreach (FileInfo file in files) {
                string s = file.Name;
                // Single quotes are doubled so that a name containing one stays a valid
                // DataTable.Select literal: O'x.exe becomes 'O''x.exe'.
                DataRow[] rows = t.Select("Datoteka = '" + file.Name.Replace("'", "''") + "'");
                // A file without a match keeps its bare name. If several rows match, only the
                // first one supplies the module.
                if (rows.Length > 0) {
                    // Finds the module by its primary key in the catalogue, so the entry reads
                    // "ModuleName (file.exe)".
                    s = cm.Catalogue.Moduli.Rows.Find(rows[0]["ModulID"])["Ime"].ToString() + " (" + s + ")";
                }
                sl.Add(s + ":  " + FileVersionInfo.GetVersionInfo(file.FullName).FileVersion);
            }
            // Sorting happens after labelling, so module-labelled entries are ordered by module
            // name and the others by file name, interleaved in one list.
            sl.Sort();
            foreach (string s in sl) {
                podatki += s + "\r\n";
            }
            podatki += "————————————————————\r\n\r\n";

            // The same list is reused for the DLL section and must be emptied first.
            sl.Clear();

            podatki += "DLL\r\n—————\r\n";
            files = dirInfo.GetFiles("*.dll");
            foreach (FileInfo file in files) {
                // DLLs are not matched to modules and are listed by file name only.
                sl.Add(file.Name + ":  " + FileVersionInfo.GetVersionInfo(file.FullName).FileVersion);
            }
            sl.Sort();
            foreach (string s in sl) {
                podatki += s + "\r\n";
            }
            podatki += "————————————————————";

            // The text box is assigned once, after the whole report has been built.
            tbVerzijeModulov.Text = podatki;
        }

        private void btnZapri_Click(object sender, EventArgs e) {
            Close();
        }

        private void frmVerzijeModulov_Load(object sender, EventArgs e) {
            this.Text = Strings.Controls.ModuleVersions;
            btnZapri.Text = Strings.Controls.Close;
        }
    } //class
} //namespace
