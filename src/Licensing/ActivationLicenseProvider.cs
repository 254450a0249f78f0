using System.ComponentModel;

namespace Licensing {
	internal partial class ActivationLicenseProvider : LicenseProvider {
	}
}
