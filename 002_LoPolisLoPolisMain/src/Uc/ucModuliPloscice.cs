/*
 * Fills a control with one clickable tile per row of the catalogue's module table, arranged in a
 * grid. The grid's column and row counts come from the control's aspect ratio and the tile count,
 * aiming for 4:3 tiles. Tiles for modules the user has rights to get a solid background that
 * highlights on hover. Tiles for other modules stay transparent and never change colour. A click
 * raises MestoClick with the two IDs decoded from the tile's Tag.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

namespace LoPolis.LoPolisMain.Uc {
    public class ucModuliPloscice : UserControl {
        private IContainer components;
        private ToolTip tt;

        public ucModuliPloscice() {
            InitializeComponent();
            // fill runs inside the constructor, so it lays tiles out against the designer size
            // (750x420). It does not use any size applied later, and tiles are not repositioned
            // afterwards.
            if (!cm.DesignMode) fill();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new Container();
            this.tt = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // ucModuliPloscice
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Gainsboro;
            this.Margin = new Padding(0);
            this.Name = "ucModuliPloscice";
            this.Size = new Size(750, 420);
            this.ResumeLayout(false);
        }

        private void fill() {
            DataTable dt = cm.Catalogue.TilesModules.Copy();
            // No tiles: no grid to divide into.
            if (dt.Rows.Count == 0) return;

            Size grid = preferredGridSize(dt.Rows.Count);

            // Subtracts the border gaps, one more than the tile count in each direction, then
            // divides the remainder evenly. For 750x420 with 10 tiles (a 4x3 grid), d = (725, 400)
            // and s = (181, 133) after integer division.
            Size d = new Size(this.Width - (grid.Width + 1) * border, this.Height - (grid.Height + 1) * border);
            Size s = new Size(d.Width / grid.Width, d.Height / grid.Height);

            int i = 0;
            foreach (DataRow r in dt.Rows) {
                var l = new Label();
                l.Size = s;
                // The column is i % columns and the row is i / columns. With 4 columns, i = 5 is
                // column 1, row 1, at (191, 143).
                l.Location = new Point(border + i % grid.Width * (s.Width + border), border + i / grid.Width * (s.Height + border));
                l.Padding = new Padding(border);
                l.Text = r["Ime"].ToString();
                l.ForeColor = colorFore;
                // BackColor also marks rights: Transparent means no right, and the hover handlers
                // test exactly that.
                l.BackColor = cm.ModulPravica(r["ModulID"].ToString()) ? colorBack : Color.Transparent;
                l.TextAlign = ContentAlignment.BottomCenter;
                l.ImageAlign = ContentAlignment.TopCenter;
                // ResourceManager.GetObject returns null when no resource has this name, leaving
                // the tile without an image.
                l.Image = (Image)Properties.Resources.ResourceManager.GetObject("Navodila_" + r["ModulID"]);
                // l_Click passes the Tag to cm.GetModulIDFromControlTag and uses the first two
                // elements of the result as the event's IDs.
                l.Tag = r["ModulID"].ToString();

                tt.SetToolTip(l, r["KratekOpis"].ToString());
                l.MouseEnter += new EventHandler(l_MouseEnter);
                l.MouseLeave += new EventHandler(l_MouseLeave);
                l.Click += new EventHandler(l_Click);

                this.Controls.Add(l);
                i++;
            }
        }

        private void l_Click(object sender, EventArgs e) {
            // The event is raised for tiles without rights too. Only the colours differ.
            if (MestoClick != null) {
                string[] modulMestoID = cm.GetModulIDFromControlTag(((Label)sender).Tag);
                MestoClick(this, new ucMestoEventArgs(modulMestoID[0], modulMestoID[1]));
            }
        }

        private void l_MouseEnter(object sender, EventArgs e) {
            this.Cursor = Cursors.Hand;
            // The hand cursor is shown on every tile, but colours change only on tiles with
            // rights.
            if (((Label)sender).BackColor == Color.Transparent) return;

            ((Label)sender).ForeColor = colorForeHover;
            ((Label)sender).BackColor = colorBackHover;
        }

        private void l_MouseLeave(object sender, EventArgs e) {
            this.Cursor = Cursors.Default;
            if (((Label)sender).BackColor == Color.Transparent) return;

            ((Label)sender).ForeColor = colorFore;
            ((Label)sender).BackColor = colorBack;
        }

        /// <summary>
        /// Returns the preferred grid size (number of tiles horizontally and vertically) 
        /// to fill a region with the specified number of items. 
        /// The arrangement is supposed to be as pretty as possible.
        /// </summary>
        /// <param name="itemCount">The number of items in the grid.</param>
        /// <returns>A <see cref="System.Drawing.Size"/> structure that
        /// specifies the number of tiles in each dimension.</returns>
        private Size preferredGridSize(int itemCount) {
            // The x value is a square-tile row estimate, sqrt(n / ratio), and y scales it into
            // columns for 4:3 tiles. Rounding columns up and taking rows as ceil(n / columns)
            // guarantees columns × rows ≥ n. Example for 750x420 and n = 10: ratio ≈ 1.786, x ≈
            // 2.366, y ≈ 3.17, giving 4 columns and 3 rows.
            double ratio = (double)this.Width / (double)this.Height;
            double x = Math.Sqrt(itemCount / ratio);
            double y = ratio * (x / PreferredTileAspectRatio);
            double calcCols = Math.Ceiling(y);
            double calcRows = Math.Ceiling(itemCount / calcCols);
            return new Size((int)calcCols, (int)calcRows);
        }

        private const double PreferredTileAspectRatio = 4.0 / 3.0;

        /// <summary>
        /// Normal and hover colours are shared by every instance. MouseLeave restores the first
        /// pair.
        /// </summary>
        static Color colorFore = Color.DimGray;
        static Color colorBack = Color.WhiteSmoke;
        static Color colorForeHover = Color.Black;
        static Color colorBackHover = Color.NavajoWhite;

        /// <summary>
        /// The same value serves as the gap between tiles, the gap at each edge, and each label's
        /// inner padding.
        /// </summary>
        private const int border = 5;

        public event frmMain.ucMestoEventHandler MestoClick;
    }
}
