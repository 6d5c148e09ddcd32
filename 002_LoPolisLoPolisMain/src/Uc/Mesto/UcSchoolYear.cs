/*
 * Steps through the rows of a DataTable one at a time, showing the current row's DisplayMember
 * value in a label between a back and a forward button. DataSource, DisplayMember and ValueMember
 * may be set in any order. While nothing is selected, each setter tries to select row 0, and
 * SelectRow refuses until all three are set and the table has that row. SelectRow also caches the
 * row's ValueMember value as SelectedValue.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace LoPolis.LoPolisMain.Uc.Mesto
{
    public partial class UcSchoolYear : UserControl
    {
        public UcSchoolYear()
        {
            InitializeComponent();
        }

        #region Lastnosti

        /// <summary>
        /// -1 means no row is selected, and it stays -1 until SelectRow succeeds.
        /// </summary>
        int selectedIndex = -1;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable DataSource
        {
            get { return dataSource; }
            set
            {
                // A new table is selected afresh from index 0.
                if (dataSource != value)
                    selectedIndex = -1;
                dataSource = value;
                if (selectedIndex == -1)
                    SelectedIndex = 0;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DisplayMember
        {
            get { return displayMember; }
            set
            {
                displayMember = value;
                if (selectedIndex == -1)
                    SelectedIndex = 0;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ValueMember
        {
            get { return valueMember; }
            set
            {
                valueMember = value;
                if (selectedIndex == -1)
                    SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Hiding the buttons moves the label to the right edge of the strip, and showing them puts
        /// it back on the left.
        /// </summary>
        public bool ShowSelector
        {
            get { return tsbDown.Visible; }
            set
            {
                tsbDown.Visible = tsbUp.Visible = value;
                tslSolskoLeto.Alignment = (value ? ToolStripItemAlignment.Left : ToolStripItemAlignment.Right);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                // Assigning the current index does nothing. An index that is out of range, or
                // given before all three data properties are set, also keeps the old index,
                // because the index is stored only when SelectRow returns true.
                if (selectedIndex == value)
                    return;

                if (SelectRow(value))
                    selectedIndex = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedValue
        {
            get { return selectedValue; }
            set
            {
                if (selectedValue == value)
                    return;

                // A value with no matching row gives -1, which SelectRow rejects, so the current
                // selection is kept.
                SelectedIndex = GetSelectedIndex(value);
            }
        }
        #endregion

        #region Metode

        private int GetSelectedIndex(object selectedValue)
        {
            if (dataSource == null)
                return -1;
            if (DisplayMember == null)
                return -1;
            if (ValueMember == null)
                return -1;
            // A null value matches no row.
            if (selectedValue == null)
                return -1;
            // Builds a filter such as "Id = 5" for ValueMember "Id" and value 5, and returns the
            // table position of the first matching row.
            DataRow[] dataRows = dataSource.Select(ValueMember + " = " + selectedValue.ToString());
            if (dataRows == null || dataRows.Length == 0)
                return -1;
            return dataSource.Rows.IndexOf(dataRows[0]);
        }

        private bool SelectRow(int currentIndex)
        {
            if (dataSource == null)
                return false;

            if (DisplayMember == null)
                return false;

            if (ValueMember == null)
                return false;

            if (currentIndex >= dataSource.Rows.Count || currentIndex < 0)
                return false;

            // Rows are addressed by their position in Rows, so stepping follows the table's row
            // order.
            DataRow dataRow = dataSource.Rows[currentIndex];
            tslSolskoLeto.Text = dataRow[DisplayMember].ToString();
            selectedValue = dataRow[valueMember];

            return true;
        }
        #endregion

        DataTable dataSource;

        string displayMember;

        string valueMember;

        object selectedValue;

        #region Pozivi in dogodki
        private void tsbDown_Click(object sender, EventArgs e)
        {
            // At row 0 this asks for -1, which is rejected, so the index stays 0 and the back
            // button is then disabled. Once a table is set, the change event is raised after every
            // click.
            SelectedIndex--;
            if (dataSource == null)
                return;
            if (SelectedIndex <= 0)
                tsbDown.Enabled = false;
            tsbUp.Enabled = true;
            OnSelectedValueChanged(new EventArgs());
        }

        private void tsbUp_Click(object sender, EventArgs e)
        {
            // At the last row, the request past the end is likewise rejected and the forward
            // button is disabled.
            SelectedIndex++;
            if (dataSource == null)
                return;
            if (SelectedIndex >= dataSource.Rows.Count - 1)
                tsbUp.Enabled = false;
            tsbDown.Enabled = true;
            OnSelectedValueChanged(new EventArgs());
        }

        /// <summary>
        /// Raised only from the two button clicks, not when SelectedIndex, SelectedValue or
        /// DataSource is set in code.
        /// </summary>
        public event System.EventHandler SelectedValueChanged;

        private void OnSelectedValueChanged(EventArgs eventArgs)
        {
            if (SelectedValueChanged != null)
                SelectedValueChanged(this, eventArgs);
        }
        #endregion
    }
}
