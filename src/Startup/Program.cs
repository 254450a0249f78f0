/*
 * Checks the license through ActivationLicenseProvider in the static constructor and again in
 * Main. LicenseManager.Validate throws when no valid license is granted, so the main form is
 * created only after both checks pass.
 */
namespace Startup
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Licensing;
    using MJPEG.Forms;

    [LicenseProviderAttribute(typeof(ActivationLicenseProvider))]
    internal static class Program
    {
        static Program()
        {
            LicenseManager.Validate(typeof(Program));
        }

        [STAThread]
        static void Main(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

            LicenseManager.Validate(typeof(Program));

            var main = new FormMain {Args = args};
            System.Windows.Forms.Application.Run(main);
        }
    }
}
