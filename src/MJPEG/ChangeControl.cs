using System.Drawing;
using System.Windows.Forms;
using MJPEG;

namespace MJPEG
{
    /// <summary>
    /// Activity indicator that flips between two glyph strings on each repaint that follows setting
    /// Change.
    /// </summary>
    public class ChangeControl : Control
    {
        private static Font font = new Font("Out Rage DEMO", 8);
        private static SolidBrush _solidBrush = new SolidBrush(Color.Black);
        private static Point point = new Point(0, 0);
        private static new string[] glyphs = new string[] { "■□□", "□□■" };

        private byte changeCount = 0;
        private bool change = false;

        public bool Change
        {
            get { return change; }
            set { change = value; }
        }

        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The paint consumes the flag, so several sets before one repaint advance the glyph
            // only once.
            if (Change)
            {
                changeCount++;
                Change = false;
            }
            // changeCount is a byte and wraps from 255 to 0, but 256 is even, so the parity keeps
            // alternating.
            e.Graphics.DrawString(glyphs[changeCount % 2], font, _solidBrush, point);
        }
    }
}
