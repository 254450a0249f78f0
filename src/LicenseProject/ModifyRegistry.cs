using System.Windows.Forms;
using Microsoft.Win32;

namespace LicenseProject
{
    /// <summary>
    /// Reads and writes string values under the current user's key for the product.
    /// </summary>
    public class ModifyRegistry
    {
        private readonly string subKey = "SOFTWARE\\" + Application.ProductName;

        /// <summary>
        /// Null when the value or the key is missing.
        /// </summary>
        public string Read(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey))
            {
                return key == null ? null : key.GetValue(name) as string;
            }
        }

        public void Write(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(subKey))
            {
                key.SetValue(name, value);
            }
        }
    }
}
