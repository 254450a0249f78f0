using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LicenseProject;
using Licensing;
using ServiceAdapters;
using Xunit;

namespace MJPEG.Tests
{
    public class LicenceTests
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// type names the declaring class for inherited fields, since GetField with NonPublic does
        /// not return private fields of base classes.
        /// </summary>
        static T Field<T>(object form, string name, Type type = null) => (T)(type ?? form.GetType()).GetField(name, Private).GetValue(form);

        /// <summary>
        /// Handlers get a null sender.
        /// </summary>
        static void Click(object form, string handler) => form.GetType().GetMethod(handler, Private).Invoke(form, new object[] { null, EventArgs.Empty });

        // Runs action while a timer answers the modal windows it opens: the file dialog gets path
        // and Open once its folder is listed, any other window is closed. Returns how many were closed.
        static int Answering(Action action, FileDialog dialog = null, string path = null)
        {
            // ticks counts only the ticks on which the file dialog was open.
            int closed = 0, ticks = 0;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList copies the forms first, since closing them changes OpenForms.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        // The file dialog is left alone for nine ticks, about 900 ms, so its
                        // folder can be listed. On the tenth it gets path and Open. After that it
                        // is closed like any other window.
                        if (dialog != null && form == Field<Form>(dialog, "form", typeof(CommonDialog)) && ++ticks <= 10)
                        {
                            if (ticks < 10)
                                continue;
                            Field<ComboBox>(dialog, "fileNameComboBox", typeof(FileDialog)).Text = path;
                            Field<Button>(dialog, "openSaveButton", typeof(FileDialog)).PerformClick();
                        }
                        else
                        {
                            form.Close();
                            closed++;
                        }
                    }
                };
                timer.Start();
                action();
            }
            return closed;
        }

        static Form Open(Form form)
        {
            // Opening a window must not raise any modal window.
            Assert.Equal(0, Answering(form.Show));
            return form;
        }

        [Fact]
        public void LicenceIsRefusedBeforeAndAfterALicenceFileIsLoaded()
        {
            // LicenseValidator carries the provider attribute, as Program does.
            Type validator = typeof(ActivationLicenseProvider).GetNestedType("LicenseValidator", BindingFlags.NonPublic);
            // Without a licence file, validation throws and the service is inactive.
            Assert.Throws<LicenseException>(() => LicenseManager.Validate(validator));
            Assert.False(ServiceAdapter.Instance.IsActive());

            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string name = Guid.NewGuid() + ".lic", file = Path.Combine(folder, name);
            File.WriteAllText(file, "<License>signed text</License>");
            // The file of the same name beside the executable is deleted in finally, so no later
            // test finds a licence there.
            string copy = Path.Combine(Application.StartupPath, name);
            using (Form form = Open(new FormActivationN()))
            {
                var dialog = Field<OpenFileDialog>(form, "openFileDialog_активации");
                dialog.InitialDirectory = folder;
                try
                {
                    // Exactly one modal window besides the file dialog opens after the file is
                    // chosen, and it is closed.
                    Assert.Equal(1, Answering(() => Click(form, "button_файл_ключ_Click"), dialog, file));
                }
                finally
                {
                    File.Delete(copy);
                    Directory.Delete(folder, true);
                }
                // The text is kept even though the licence stays refused, and the form ends with
                // No.
                Assert.Equal("<License>signed text</License>", ActivationLicenseProvider.LicenseText);
                Assert.Equal(DialogResult.No, form.DialogResult);
            }
            Assert.False(ServiceAdapter.Instance.IsActive());
            Assert.Throws<LicenseException>(() => LicenseManager.Validate(validator));
            // With allowExceptions false, GetLicense returns null instead of throwing.
            Assert.Null(new ActivationLicenseProvider().GetLicense(LicenseManager.CurrentContext, validator, null, false));
        }

        [Fact]
        public void ActivationWindowShowsTheSameFingerprintOnEachOpen()
        {
            string first, second;
            using (Form form = Open(new FormActivationN()))
                first = Field<TextBox>(form, "textBox_CodeKey").Text;
            using (Form form = Open(new FormActivationN()))
                second = Field<TextBox>(form, "textBox_CodeKey").Text;
            Assert.NotEmpty(first);
            Assert.Equal(first, second);
            // The shown code is the adapter's fingerprint, which is why both opens show the same
            // text.
            Assert.Equal(ServiceAdapter.Instance.GetFingerprint(), first);
        }

        [Fact]
        public void MailButtonStoresTheActivationCodeForTheNextOpen()
        {
            string code = Guid.NewGuid().ToString("N");
            string path = Environment.GetEnvironmentVariable("PATH");
            string empty = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            using (Form form = Open(new FormActivationN()))
            {
                Field<TextBox>(form, "textBox_ActivationCode").Text = code;
                // No mail program can start: the mailto: link finds no opener on an empty PATH, and
                // the two notices that follow are closed.
                Environment.SetEnvironmentVariable("PATH", empty);
                try
                {
                    Answering(() => Click(form, "picActiavtion_Click"));
                }
                finally
                {
                    // PATH is restored before the folder is removed, even when the click throws.
                    Environment.SetEnvironmentVariable("PATH", path);
                    Directory.Delete(empty);
                }
            }
            // A new window reads back the code the mail button stored.
            using (Form form = Open(new FormActivationN()))
                Assert.Equal(code, Field<TextBox>(form, "textBox_ActivationCode").Text);
        }

        [Fact]
        public void AboutWindowOpensWithActivationEnabled()
        {
            using (Form form = Open(new FormAboutN()))
                Assert.True(Field<Button>(form, "button_Actovator").Enabled);
        }

        [Fact]
        public void FingerprintChangesWithEachIdentifierSwitchedOff()
        {
            // i picks the identifier to switch off, and -1 switches none off: seven combinations
            // in all.
            Func<int, string> without = i => ActivationLicenseProvider.ComputeFingerprint(i != 0, i != 1, i != 2, i != 3, i != 4, i != 5);
            var texts = Enumerable.Range(-1, 7).Select(without).ToList();
            // Every combination gives a distinct text, and a second run gives the same seven.
            Assert.Equal(7, texts.Distinct().Count());
            Assert.Equal(texts, Enumerable.Range(-1, 7).Select(without));
        }

        [Fact]
        public void RsaKeyXmlRejectsStrayText()
        {
            // A lone Modulus element is accepted, while text between elements throws
            // ArgumentException.
            new ActivationLicenseProvider.XmlRsaKey().FromXmlString("<RSAKeyValue><Modulus>AQAB</Modulus></RSAKeyValue>");
            Assert.Throws<ArgumentException>(() => new ActivationLicenseProvider.XmlRsaKey().FromXmlString("<RSAKeyValue><Modulus>AQAB</Modulus>stray</RSAKeyValue>"));
        }
    }
}
