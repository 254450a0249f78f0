using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ColorBorderControlsLibrary;
using Xunit;

namespace MJPEG.Tests
{
    public class MainWindowPartsTests
    {
        static void Pump(Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        static void Ip(string args)
        {
            using (Process ip = Process.Start(new ProcessStartInfo("ip", args) { UseShellExecute = false }))
                ip.WaitForExit();
        }

        [Fact]
        public void MacResolverFindsTheAddressInTheArpTable()
        {
            Ip("link add mjpgt0 type veth peer name mjpgt1");
            try
            {
                Ip("addr add 10.231.7.1/24 dev mjpgt0");
                Ip("link set mjpgt0 up");
                Ip("neigh add 10.231.7.2 lladdr 02:1a:2b:3c:4d:5e dev mjpgt0 nud permanent");
                Assert.Equal("02-1a-2b-3c-4d-5e", MacResolver.formatMac(MacResolver.getRemoteMAC("", "10.231.7.2"), '-'));
                Assert.Equal("N/A", MacResolver.formatMac(MacResolver.getRemoteMAC("", "10.231.7.3"), '-'));
            }
            finally
            {
                Ip("link del mjpgt0");
            }
        }

        [Fact]
        public void TextBoxWithColorBorderPaintsOnAShownFormWithoutException()
        {
            var errors = new List<Exception>();
            ThreadExceptionEventHandler handler = (s, e) => errors.Add(e.Exception);
            Application.ThreadException += handler;
            try
            {
                using (var form = new Form())
                {
                    var box = new TextBoxWithColorBorder { BorderColor = Color.Red, Text = "10.0.0.5" };
                    form.Controls.Add(box);
                    form.Show();
                    box.Invalidate();
                    Pump(() => false);
                }
            }
            finally
            {
                Application.ThreadException -= handler;
            }
            Assert.Empty(errors);
        }
    }
}
