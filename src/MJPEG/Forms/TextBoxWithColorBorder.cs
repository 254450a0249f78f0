using System.Drawing;
using System.Windows.Forms;
using WindowBorders;

namespace ColorBorderControlsLibrary
{
    /// <summary>
    /// A text box whose window procedure has BorderPainter draw a one-pixel border in BorderColor.
    /// </summary>
    public class TextBoxWithColorBorder : TextBox
    {
        private BorderPainter painter = new BorderPainter();

        public Color BorderColor
        {
            get { return painter.GetBorderColor(); }
            set
            {
                painter.SetBorderColor(value);
                Invalidate();
            }
        }

        protected override void WndProc(ref Message m)
        {
            // The normal handling runs first, so the border is drawn over the painted box.
            base.WndProc(ref m);
            painter.PaintBorder(ref m, Width, Height);
        }
    }
}
