using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using MJPEG.Forms;
using Xunit;

namespace MJPEG.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void StartEndsInTheLicenceRefusal()
        {
            // Program carries the licence provider itself, so validating its type is refused.
            Assert.Throws<LicenseException>(() => LicenseManager.Validate(typeof(Startup.Program)));

            // The start command: Program's static constructor is refused before any window opens.
            string exe = Path.Combine(Path.GetDirectoryName(typeof(FormMain).Assembly.Location), "MJPEG.exe");
            // UseShellExecute is false so that stderr can be redirected and the unhandled
            // exception text read.
            var start = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardError = true };
            using (Process program = Process.Start(start))
            {
                // Reading to the end before WaitForExit keeps a full stderr pipe from blocking the
                // exit.
                string error = program.StandardError.ReadToEnd();
                program.WaitForExit();
                Assert.NotEqual(0, program.ExitCode);
                Assert.Contains("TypeInitializationException", error);
                Assert.Contains("LicenseException", error);
            }
        }
    }
}
