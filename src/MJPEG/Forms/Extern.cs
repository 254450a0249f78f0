using System;
using System.Runtime.InteropServices;

namespace MJPEG.Forms
{
    /// <summary>
    /// Windows API functions the main window calls.
    /// </summary>
    public static class Extern
    {
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
