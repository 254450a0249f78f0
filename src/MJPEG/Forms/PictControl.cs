using System;
using System.Drawing;
using System.Windows.Forms;

namespace MJPEG.Forms
{
    /// <summary>
    /// Shows Image scaled to fit, keeping its proportions, inside a one-pixel border of
    /// BorderColor. PaintCount counts the paints; the status line reads it and sets it back to 0.
    /// </summary>
    public class PictControl : Control
    {
        private Image image;
        private Color borderColor = Color.Black;
        private int paintCount;

        public PictControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                Invalidate();
            }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                borderColor = value;
                Invalidate();
            }
        }

        public int PaintCount
        {
            get { return paintCount; }
            set { paintCount = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            paintCount++;
            e.Graphics.Clear(BackColor);
            Rectangle inner = new Rectangle(1, 1, Width - 2, Height - 2);
            if ((image != null) && (inner.Width > 0) && (inner.Height > 0))
            {
                // The smaller of the two ratios fits the whole image; it is centred in the rest.
                float scale = Math.Min((float)inner.Width / image.Width, (float)inner.Height / image.Height);
                int width = (int)(image.Width * scale);
                int height = (int)(image.Height * scale);
                e.Graphics.DrawImage(image, inner.X + (inner.Width - width) / 2, inner.Y + (inner.Height - height) / 2, width, height);
            }
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, borderColor, ButtonBorderStyle.Solid);
        }
    }
}
