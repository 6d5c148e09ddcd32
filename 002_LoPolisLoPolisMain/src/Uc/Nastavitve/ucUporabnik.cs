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
    }
}
