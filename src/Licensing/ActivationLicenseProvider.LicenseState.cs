using System;
using System.ComponentModel;
using System.IO;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml;

namespace Licensing
{
    internal partial class ActivationLicenseProvider : LicenseProvider
    {
        /// <summary>
        /// The licence text that ServiceAdapter.StoreText read from the licence file.
        /// </summary>
        internal static string LicenseText;

        /// <summary>
        /// The one lock of the licence code: the fingerprint and the three checkers.
        /// </summary>
        internal static readonly object SyncRootA = new object();

        /// <summary>
        /// Name parts of the saved state. Their texts are in the hidden data, which is not part of
        /// this source, so they stay unset.
        /// </summary>
        internal static string UserToken;

        internal static string DataFolder;

        internal static class Tokens
        {
            internal static string RegistryRoot;
            internal static string DataSubfolder;
            internal static string ExpiryDateToken;
            internal static string CurrentDateToken;
            internal static string RunsUsedToken;
            internal static string MaxRunsToken;
            internal static string RunsLeftToken;
            internal static string DaysUsedToken;
            internal static string TrialDaysToken;
            internal static string DaysLeftToken;
        }

        /// <summary>
        /// A licence is the text StoreText keeps, bound to this machine's fingerprint and signed
        /// with the vendor's key, checked through XmlRsaKey. The vendor's public key is not part of
        /// this source, so no text verifies and every licence is refused.
        /// </summary>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            if (allowExceptions)
            {
                throw new LicenseException(type);
            }
            return null;
        }

        /// <summary>
        /// The state is kept under the current user's key.
        /// </summary>
        internal static bool UseLocalMachine()
        {
            return false;
        }

        /// <summary>
        /// Writes the text as UTF-16 without a byte-order mark, like the common data file.
        /// </summary>
        internal static void WriteDataFile(string folder, string name, string text)
        {
            File.WriteAllBytes(folder + name, Encoding.Unicode.GetBytes(text));
        }

        internal static void ShowMessage(string message)
        {
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        [DllImport("user32.dll")]
        internal static extern bool EnableWindow(IntPtr window, bool enable);

        [DllImport("kernel32.dll")]
        internal static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32.dll")]
        internal static extern bool TerminateProcess(IntPtr process, uint exitCode);

        /// <summary>
        /// Fires while the expiry notice is still open and ends the process, as the checker does
        /// once the notice is closed.
        /// </summary>
        private class ReminderHandler
        {
            internal static System.Threading.Timer reminderTimer;

            internal void OnReminder(object state)
            {
                ActivationLicenseProvider.TerminateProcess(ActivationLicenseProvider.GetCurrentProcess(), 1);
            }
        }

        /// <summary>
        /// The object that the reminder timer's callback runs on.
        /// </summary>
        internal static object GetDelegateTarget()
        {
            return new ReminderHandler();
        }

        /// <summary>
        /// A name resolved as a type name, as an assembly name and as an assembly file.
        /// </summary>
        internal static object ResolveFirst(string name)
        {
            return Type.GetType(name);
        }

        internal static object ResolveSecond(string name)
        {
            return Assembly.Load(name);
        }

        internal static object ResolveThird(string path)
        {
            return Assembly.LoadFrom(path);
        }

        internal static void CloseStream(object stream)
        {
            ((Stream)stream).Close();
        }

        /// <summary>
        /// Timer-driven expiry check, see CheckExpiry.
        /// </summary>
        private partial class ExpiryChecker
        {
            internal static ActivationLicenseProvider.ExpiryChecker Instance;

            internal System.Threading.Timer CheckTimer;

            private ActivationLicenseProvider.LicenseTerms Policy;

            private ActivationLicenseProvider.LicenseState State;

            internal int Attempts;

            internal int MaxAttempts;

            private Type OwnerType;

            private byte[] KeyData;

            private byte[] IvData;

            /// <summary>
            /// Stops the timer and clears Instance, so DayCountChecker no longer raises MaxAttempts.
            /// </summary>
            public void Reset()
            {
                if (this.CheckTimer != null)
                {
                    this.CheckTimer.Dispose();
                }
                ActivationLicenseProvider.ExpiryChecker.Instance = null;
            }
        }

        /// <summary>
        /// What a licence allows: its dates and limits and the notices shown when they run out.
        /// </summary>
        internal class LicenseTerms
        {
            internal DateTime ExpiryDate;
            internal int TrialDays;
            internal int RefreshHours;
            internal bool IsExportAllowed;
            internal bool IsAutoUpdate;
            internal bool IsProxyEnabled;
            internal bool ShowMainWindow;
            internal bool ShowTrialMessage;
            internal string ProductId;
            internal string ProductName;
            internal string SupportUrl;
        }

        /// <summary>
        /// The use counted so far, saved encrypted by the checkers.
        /// </summary>
        internal class LicenseState
        {
            internal DateTime LastCheck;
            internal DateTime LastDay;
            internal int DaysUsed;
            internal int RunCount;

            /// <summary>
            /// The four values as text, encrypted with the provider's cipher under key and iv.
            /// </summary>
            internal string Encrypt(byte[] key, byte[] iv)
            {
                return DecryptString(string.Join(";", this.LastCheck.Ticks, this.LastDay.Ticks, this.DaysUsed, this.RunCount), key, iv);
            }
        }

        /// <summary>
        /// One number of an RSA key, as big-endian bytes.
        /// </summary>
        internal class KeyComponent
        {
            internal byte[] Bytes;

            public static implicit operator byte[](KeyComponent component)
            {
                return component == null ? null : component.Bytes;
            }

            public static implicit operator KeyComponent(byte[] bytes)
            {
                return bytes == null ? null : new KeyComponent { Bytes = bytes };
            }
        }

        internal partial class XmlRsaKey : RSA
        {
            /// <summary>
            /// Reads the element's Base64 text into component when the element has that name.
            /// </summary>
            private bool ReadComponent(XmlTextReader reader, string name, string elementName, ref ActivationLicenseProvider.KeyComponent component)
            {
                if (name != elementName)
                {
                    return false;
                }
                component = Convert.FromBase64String(reader.ReadString());
                return true;
            }

            public override RSAParameters ExportParameters(bool includePrivateParameters)
            {
                RSAParameters parameters = new RSAParameters { Modulus = this.Modulus, Exponent = this.Exponent };
                if (includePrivateParameters)
                {
                    parameters.P = this.P;
                    parameters.Q = this.Q;
                    parameters.DP = this.DP;
                    parameters.DQ = this.DQ;
                    parameters.InverseQ = this.InverseQ;
                    parameters.D = this.D;
                }
                return parameters;
            }

            public override void ImportParameters(RSAParameters parameters)
            {
                this.Modulus = parameters.Modulus;
                this.Exponent = parameters.Exponent;
                this.P = parameters.P;
                this.Q = parameters.Q;
                this.DP = parameters.DP;
                this.DQ = parameters.DQ;
                this.InverseQ = parameters.InverseQ;
                this.D = parameters.D;
            }
        }

        /// <summary>
        /// The first value that WMI reports for the property of the class, or empty text when the
        /// machine cannot report it (under Mono WMI throws NotImplementedException).
        /// </summary>
        private static string ReadIdentifier(string className, string property)
        {
            try
            {
                foreach (ManagementBaseObject item in new ManagementObjectSearcher("SELECT " + property + " FROM " + className).Get())
                {
                    if (item[property] != null)
                    {
                        return item[property].ToString();
                    }
                }
            }
            catch (Exception)
            {
            }
            return "";
        }

        // The six identifiers of ComputeFingerprint.
        private static string eEIPK6vlj()
        {
            return ReadIdentifier("Win32_BaseBoard", "SerialNumber");
        }

        private static string ehJ6LsGGX()
        {
            return ReadIdentifier("Win32_ComputerSystem", "Domain");
        }

        private static string efdEKmSxh()
        {
            return ReadIdentifier("Win32_NetworkAdapterConfiguration", "MACAddress");
        }

        private static string e0B10j3Z6()
        {
            return ReadIdentifier("Win32_DiskDrive", "SerialNumber");
        }

        private static string ePPYxXx3d()
        {
            return ReadIdentifier("Win32_Processor", "ProcessorId");
        }

        private static string eOsuYyuka()
        {
            return ReadIdentifier("Win32_BIOS", "SerialNumber");
        }
    }
}
