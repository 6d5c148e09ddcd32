using System.Windows.Forms;

namespace LoPolis.LoPolisMain.Uc.Nastavitve
{
    /// <summary>
    /// User page of the settings: the password change of ucGeslo, whose own button performs it.
    /// </summary>
    public partial class ucUporabnik : UserControl
    {
        public ucUporabnik()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Return inside the page changes the password, as it does in frmGeslo. On failure
        /// PreveriGeslo has already shown why and the fields keep their text.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                ucGeslo.PreveriGeslo();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
