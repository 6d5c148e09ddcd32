/*
 * Hosts a school-year selector user control inside a tool strip, so it can sit on toolbars
 * alongside standard tool strip items. The constructor creates the inner control, zeroes its
 * spacing and subscribes to its selection event. Each public property simply reads or writes the
 * matching property of that inner control. Selection changes are re-raised through this host's own
 * event, with the host as sender.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace LoPolis.LoPolisMain.Uc.Mesto
{
    /// <summary>
    /// Tool strip SchoolYear
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class ToolStripSchoolYear : ToolStripControlHost
    {
        #region Class variables ...
        /// <summary>
        /// Typed reference to the hosted control, cast once in the constructor so the forwarding
        /// properties need no cast of Control each time.
        /// </summary>
        UcSchoolYear ucSchoolYear;
        #endregion

        #region Events ...
        /// <summary>
        /// eventa selektovane vrednosti
        /// </summary>
        public event EventHandler SelectedValueChanged;
        #endregion

        #region Default constructors ...
        /// <summary>
        /// Constructor
        /// </summary>
        public ToolStripSchoolYear()
            : base(new UcSchoolYear())
        {
            this.Margin = new Padding(0);
            // Control returns the instance passed to the base constructor, so this cast always
            // succeeds.
            this.ucSchoolYear = (UcSchoolYear)Control;
            this.ucSchoolYear.BackColor = Color.Transparent;
            this.ucSchoolYear.Margin = new Padding(0);
            this.ucSchoolYear.Padding = new Padding(0, 0, 0, 1);
            // Without this subscription the host's SelectedValueChanged event would never fire.
            this.ucSchoolYear.SelectedValueChanged += new EventHandler(ucSchoolYear_SelectedValueChanged);
        }
        #endregion

        #region Class properties ...
        /// <summary>
        /// prikazuje kontrolu za selekciju skolske godine
        /// </summary>
        public bool ShowSelector
        {
            // Unlike the properties below, ShowSelector is not hidden from designer serialization,
            // so a value set in the designer is kept.
            get { return this.ucSchoolYear.ShowSelector; }
            set { this.ucSchoolYear.ShowSelector = value; }
        }

        /// <summary>
        /// DataSource
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable DataSource
        {
            // Hidden from designer serialization, so the binding trio DataSource, DisplayMember
            // and ValueMember must be assigned in code at run time.
            get { return this.ucSchoolYear.DataSource; }
            set { this.ucSchoolYear.DataSource = value; }
        }

        /// <summary>
        /// DisplayMember
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DisplayMember
        {
            get { return this.ucSchoolYear.DisplayMember; }
            set { this.ucSchoolYear.DisplayMember = value; }
        }

        /// <summary>
        /// ValueMember
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ValueMember
        {
            get { return this.ucSchoolYear.ValueMember; }
            set { this.ucSchoolYear.ValueMember = value; }
        }


        /// <summary>
        /// index izabrane godine
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get { return this.ucSchoolYear.SelectedIndex; }
            set { this.ucSchoolYear.SelectedIndex = value; }
        }

        /// <summary>
        /// vrednost selektovana
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedValue
        {
            get { return this.ucSchoolYear.SelectedValue; }
            set { this.ucSchoolYear.SelectedValue = value; }
        }
        #endregion

        #region Class methods ...
        private void  ucSchoolYear_SelectedValueChanged(object sender, EventArgs e)
        {
            // The same EventArgs are passed on, but the sender becomes this host, so handlers see
            // the tool strip item rather than the inner control.
            this.OnSelectedValueChanged(e);
        }
        private void OnSelectedValueChanged(EventArgs eventArgs) 
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            EventHandler invoker = this.SelectedValueChanged;
            if (invoker != null) invoker(this, eventArgs);
        }
        #endregion
    }
}
