using System.ComponentModel;
using System.IO;
using Licensing;

namespace ServiceAdapters
{
    /// <summary>
    /// What the windows ask of the licence check: the state, the licence file and the fingerprint.
    /// </summary>
    public class ServiceAdapter
    {
        public static readonly ServiceAdapter Instance = new ServiceAdapter();

        /// <summary>
        /// True when the provider grants a licence.
        /// </summary>
        public bool IsActive()
        {
            return new ActivationLicenseProvider().GetLicense(LicenseManager.CurrentContext, typeof(ServiceAdapter), this, false) != null;
        }

        /// <summary>
        /// Keeps the licence file's text where the provider reads it.
        /// </summary>
        public void StoreText(string path)
        {
            ActivationLicenseProvider.LicenseText = File.ReadAllText(path);
        }

        /// <summary>
        /// The machine fingerprint over all six identifiers.
        /// </summary>
        public string GetFingerprint()
        {
            return ActivationLicenseProvider.ComputeFingerprint(true, true, true, true, true, true);
        }
    }
}
