using System;
using System.Reflection;
using System.Windows.Forms;
using MJPEG.Forms;
using Xunit;

namespace MJPEG.Tests
{
    public class ToolWindowTests
    {
        static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        [Fact]
        public void CheckSettingsReturnsTheEditedLimits()
        {
            using (var form = new FormCheckSettings())
            {
                form.Show();
                Get<NumericUpDown>(form, "numericUpDownDurationMax").Value = 50;
                Get<NumericUpDown>(form, "numericUpDownDurationMin").Value = 30;
                Get<NumericUpDown>(form, "numericUpDownPacketCountMax").Value = 200;
                Get<NumericUpDown>(form, "numericUpDownPacketCountMin").Value = 5;
                Get<NumericUpDown>(form, "numericUpDownPcapPacketSize").Value = 40;
                CheckSettings check = form.Check;
                Assert.Equal(new[] { 50, 30, 200, 5, 40 << 20 },
                    new[] { check.DurationMax, check.DurationMin, check.PacketCountMax, check.PacketCountMin, check.PcapPacketSize });

                // Each bound limits its pair: the maximum cannot go below the minimum and back.
                Assert.Equal(30, Get<NumericUpDown>(form, "numericUpDownDurationMax").Minimum);
                Assert.Equal(50, Get<NumericUpDown>(form, "numericUpDownDurationMin").Maximum);
            }
        }
    }
}
