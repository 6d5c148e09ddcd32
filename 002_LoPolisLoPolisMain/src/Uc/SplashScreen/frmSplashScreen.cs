/*
 * Borderless, centred startup form that shows a background image, up to two status lines and a
 * progress bar. The labels and bar stay hidden until one of the OsveziStatus overloads shows them.
 * The background is drawn once and redrawn only after the form gains or loses focus. A close
 * message disposes the form directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LoPolis.LoPolisMain.Uc.SplashScreen
{
    public partial class frmSplashScreen : Form
    {
        public frmSplashScreen(bool ShowInTaskbar)
        {

            this.ShowInTaskbar = ShowInTaskbar;
            InitializeComponent();
        }

        private bool FirstFill = true;

        /// <summary>
        /// Left empty so the form draws nothing over its background; the labels and progress bar
        /// paint themselves.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The image is drawn once, scaled to the full window. Later background paints skip it
            // until a focus change resets FirstFill.
            if (FirstFill)
            {
                g.DrawImage(
                  LoPolisMain.Properties.Resources.SplashScreen,
                  new Rectangle(0, 0, this.Width, this.Height)
                );
                FirstFill = false;
            }

        }

        protected override void WndProc(ref Message m)
        {
            // WM_CLOSE: Mono ignores Close while a modal dialog is the active form (with a window
            // manager, e.g. a new school year from the settings), so the splash would stay open.
            if (m.Msg == 0x0010)
            {
                // Disposing destroys the window, and returning here keeps the message away from
                // the default close handling.
                Dispose();
                return;
            }
            base.WndProc(ref m);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            FirstFill = true;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            FirstFill = true;
        }

        /// <summary>
        /// Shows or hides both labels and the progress bar together, and clears both label texts
        /// either way.
        /// </summary>
        public void OsveziStatus(bool visible)
        {
            lStatus1.Visible = visible;
            lStatus1.Text = "";

            lStatus2.Visible = visible;
            lStatus2.Text = "";

            prgbrStatus.Visible = visible;
        }

        public void OsveziStatus(string status)
        {
            lStatus1.Visible = true;
            lStatus1.Text = status;
            // Refresh repaints at once, so the text appears even if the calling thread stays busy
            // before it returns to the message loop.
            lStatus1.Refresh();
        }

        public void OsveziStatus(string status, int labelNo)
        {
            // Only 1 and 2 are handled; any other number changes nothing.
            switch (labelNo)
            {
                case 1:
                    lStatus1.Visible = true;
                    lStatus1.Text = status;
                    lStatus1.Refresh();
                    break;
                case 2:
                    lStatus2.Visible = true;
                    lStatus2.Text = status;
                    lStatus2.Refresh();                    
                    break;
            }
        }


        public void OsveziStatus(string status, string status2)
        {
            lStatus1.Visible = true;
            lStatus2.Visible = true;
            lStatus1.Text = status;
            lStatus1.Refresh();
            lStatus2.Text = status2;
            lStatus2.Refresh();
        }

        public void OsveziStatus(int current, int maximum)
        {
            prgbrStatus.Visible = true;
            // Maximum is set before Value so that a larger current value fits. For example,
            // current 5 with maximum 10 fills half the bar.
            prgbrStatus.Maximum = maximum;
            prgbrStatus.Value = current;
            prgbrStatus.Refresh();
        }
    }
}
