/*
 * Draws a small analog clock with hour and minute hands on a WinForms Label. It advances one
 * second per timer tick from a start time the caller passes in. All state is static, so there is
 * one clock per process. AddClock must run first and only once: it sets the surface, draws the
 * first frame into the label's Image, allocates an off-screen buffer and starts the timer. Later
 * frames come from each tick and from SetHover, and both redraw through that buffer. The hover
 * flag switches the background image and the hand color.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using LoPolis.LoPolisMain.Properties;

namespace LoPolis.LoPolisMain
{
    static class Ura {
        private const float PI = (float)Math.PI;

        private static Timer Timer = new Timer();

        private static Label Surface;

        private static Color ColorBlack = Color.Black;
        private static Color ColorGrey = Color.FromArgb(77, 77, 77);
        private static Color Color = ColorGrey;

        /// <summary>
        /// The middle of the 22-by-22 drawing area in pixel coordinates, (22 − 1) / 2.
        /// </summary>
        private static PointF Center = new PointF(10.5f, 10.5f);

        /// <summary>
        /// Width is used as the hand length and Height as the pen width.
        /// </summary>
        private static SizeF HourHandSize = new SizeF(6, 1.8f);
        private static SizeF MinuteHandSize = new SizeF(9, 0.7f);
        private static SizeF SecondHandSize = new SizeF(9, 0.1f);

        private static DateTime DateTime;

        private static bool Hover = false;

        private static Rectangle Rectangle = new Rectangle(0, 0, 22, 22);

        private static BufferedGraphicsContext CurrentBufferedGraphicsContext = BufferedGraphicsManager.Current;

        private static BufferedGraphics BufferedGraphics;

        /// <summary>
        /// Surface must be set before PaintInitialHands, which throws without it. SetHover called
        /// before this method fails at the still-null BufferedGraphics.
        /// </summary>
        public static void AddClock(Label surface, DateTime dateTime) {
            if (Surface != null)
            {
                throw new Exception("Surface already exists.");
            }
            DateTime = dateTime;
            Surface = surface;
            PaintInitialHands();
            BufferedGraphics = CurrentBufferedGraphicsContext.Allocate(Surface.CreateGraphics(), Rectangle);
            BufferedGraphics.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Timer.Tick += new EventHandler(timer_Tick);
            Timer.Interval = 1000;
            Timer.Start();
        }

        public static void PaintInitialHands() {
            if (Surface == null)
            {
                throw new Exception("Surface does not exist.");
            }
            Image i = Resources.Mesto_ura_ozadje1;
            Graphics g = Graphics.FromImage(i);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            paint(g);
            Surface.Image = i;
            g.Dispose();
            g = null;
        }

        public static void SetHover(bool hover) {
            Hover = hover;
            Color = Hover ? ColorBlack : ColorGrey;
            paintBufferedGraphics();
        }

        private static void timer_Tick(object sender, EventArgs e) {
            // The displayed time is the start value plus one second per tick received; it is not
            // read from a clock.
            DateTime = DateTime.AddSeconds(1);
            paintBufferedGraphics();
        }

        /// <summary>
        /// Draws into the off-screen buffer, then Render copies it in one step to the Graphics
        /// created from the label.
        /// </summary>
        private static void paintBufferedGraphics() {
            paint(BufferedGraphics.Graphics);
            BufferedGraphics.Render();
        }

        private static void paint(Graphics g) {
            // Redrawing the whole background each frame erases the hands of the previous frame.
            Image i = Hover ? Resources.Mesto_ura_ozadje2 : Resources.Mesto_ura_ozadje1;
            g.DrawImage(i, Rectangle);
            // Each hour is 30° and minutes move the hand between hours. At 15:30: (3 + 0.5) × 30 =
            // 105°, about 1.83 rad. The minute hand is 6° per minute, so 30 min 0 s gives 180°.
            float hourHandRadians = (((DateTime.Hour % 12) + DateTime.Minute / 60f) * 30f) * PI / 180;
            float minuteHandRadians;
            minuteHandRadians = ((DateTime.Minute + DateTime.Second / 60f) * 6) * PI / 180;
            drawHand(HourHandSize.Width, HourHandSize.Height, hourHandRadians, g);
            drawHand(MinuteHandSize.Width, MinuteHandSize.Height, minuteHandRadians, g);
        }

        /// <summary>
        /// The angle runs clockwise from 12 o'clock. The tip is at Center + length·(sin, −cos),
        /// because screen y grows downward. A tail of length/3 reaches past the center on the
        /// opposite side. For the hour hand at 0 rad, the line runs from y = 12.5 up to y = 4.5 at
        /// x = 10.5.
        /// </summary>
        private static void drawHand(float length, float width, float radians, Graphics g) {
            using (Pen pen = new Pen(Color, width))
                g.DrawLine(pen, Center.X - (float)(length / 3 * Math.Sin(radians)), Center.Y + (float)(length / 3 * Math.Cos(radians)), Center.X + (float)(length * Math.Sin(radians)), Center.Y - (float)(length * Math.Cos(radians)));
        }
    }
}
