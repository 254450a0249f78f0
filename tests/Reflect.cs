using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace MJPEG.Tests
{
    /// <summary>Reaches the windows' private fields and handlers, pumps their messages, and runs ip(8).</summary>
    static class Reflect
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>A field, or else a property, of the object.</summary>
        public static T Get<T>(object o, string name)
        {
            FieldInfo field = o.GetType().GetField(name, Any);
            return (T)(field != null ? field.GetValue(o) : o.GetType().GetProperty(name, Any).GetValue(o));
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, Any).Invoke(o, args);
        }

        /// <summary>Runs an event handler of the window as a click does.</summary>
        public static void Click(object o, string handler)
        {
            Call(o, handler, null, EventArgs.Empty);
        }

        /// <summary>Pumps the messages until done() holds, failing after the given seconds.</summary>
        public static void Pump(Func<bool> done, int seconds = 20)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        /// <summary>Runs ip(8) with these arguments (root) and waits for it.</summary>
        public static void Ip(string args)
        {
            using (Process ip = Process.Start(new ProcessStartInfo("ip", args) { UseShellExecute = false }))
                ip.WaitForExit();
        }

        /// <summary>Pumps the messages for the given time.</summary>
        public static void Idle(int milliseconds)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
