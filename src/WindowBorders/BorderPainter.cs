/*
 * Draws a solid single-colour border over a window from inside message handling, using the colour
 * kept in _color. PaintBorder handles only non-client paint, erase-background and paint messages.
 * It gets the window's device context through GetDCEx and draws a rectangle from (0,0) to the
 * given width and height. It then sets the message result to 1 and releases the context.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace WindowBorders
{
    class BorderPainter
    {
        private Color _color = Color.Black;

        [DllImport("user32.dll", EntryPoint = "GetDCEx")]
        static extern IntPtr GetDCEx(IntPtr hWnd, IntPtr hrgnClip, uint flags);
        [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
        static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        private const int WM_NCPAINT = 0x85;
        private const int WM_PAINT = 0xF;
        private const int WM_ERASEBKGND = 0x14;

        public void PaintBorder(ref Message m, int width, int height)
        {
            if (m.Msg == WM_NCPAINT || m.Msg == WM_ERASEBKGND || m.Msg == WM_PAINT)
            {
                // If no device context comes back, nothing is drawn and m.Result keeps its
                // previous value.
                IntPtr hdc = GetDCEx(m.HWnd, (IntPtr)1, 0x20 | 0x01);

                if (hdc != IntPtr.Zero)
                {
                    Graphics g = Graphics.FromHdc(hdc);
                    Rectangle rect = new Rectangle(0, 0, width, height);
                    ControlPaint.DrawBorder(g, rect, _color, ButtonBorderStyle.Solid);
                    // The Graphics wraps this device context, so it is disposed before ReleaseDC
                    // hands the context back.
                    g.Dispose();
                    m.Result = (IntPtr)1;
                    ReleaseDC(m.HWnd, hdc);
                }
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Color GetBorderColor() {
            return this._color;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetBorderColor(Color color) {
            this._color = color;
        }
  }
}
