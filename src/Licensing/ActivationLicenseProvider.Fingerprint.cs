/*
 * Builds a machine fingerprint string from six sources taken in a fixed order: eEIPK6vlj,
 * ehJ6LsGGX, efdEKmSxh, e0B10j3Z6, ePPYxXx3d and eOsuYyuka, each switched on by one flag. An
 * enabled source adds two bytes of the MD5 of its UTF-16 text, formatted with strings from
 * DecryptResourceString. A disabled source adds two bytes of the MD5 of the fingerprint built so
 * far. The result therefore depends on which flags are set as well as on the machine values. Every
 * group except the last is followed by a further resource string.
 */
using System.ComponentModel;
using System.Security.Cryptography;
using System.Text;

namespace Licensing
{
    internal partial class ActivationLicenseProvider : LicenseProvider
    {
        /// <summary>
        /// On one machine the same flags give the same string only while the six helpers and the
        /// resource strings return the same values. Turning any flag on or off changes every later
        /// disabled group, because those groups hash the text built before them.
        /// </summary>
        internal static string ComputeFingerprint(bool isdomain, bool ismac, bool isharddisk, bool iscpu, bool ismainboard, bool isbios)
        {
            string text;
            // The whole build runs under the SyncRootA lock, so it is serialized with any other
            // code that locks that object. The MD5 instance is created inside the lock and is not
            // shared.
            lock (ActivationLicenseProvider.SyncRootA)
            {
                text = "";
                MD5 md = new MD5CryptoServiceProvider();
                byte[] array2;
                if (ismainboard)
                {
                    // Enabled source: hash the helper's string and keep bytes 3 and 11. Every
                    // enabled step below uses these same two indexes, and only the source differs.
                    byte[] array = md.ComputeHash(Encoding.Unicode.GetBytes(eEIPK6vlj()));
                    text = array[3].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24010));
                    text = text + array[11].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24018)) + MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24026);
                }
                else
                {
                    // When the first flag is off there is no earlier text to hash, so this group
                    // is a single fixed resource string. Later disabled steps hash that string.
                    text = MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24032);
                }
                byte[] array3;
                if (isdomain)
                {
                    array2 = md.ComputeHash(Encoding.Unicode.GetBytes(ehJ6LsGGX()));
                    text += array2[3].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24046));
                    text = text + array2[11].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24054)) + MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24062);
                }
                else
                {
                    // Disabled source: hash the text accumulated so far and append bytes 6 and 7.
                    // For example, with every flag off, the fixed string from the first group
                    // feeds this hash. Each later disabled step uses its own byte pair: 15/7,
                    // 2/14, 1/9 and 6/8.
                    array3 = md.ComputeHash(Encoding.Unicode.GetBytes(text));
                    text += array3[6].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24068));
                    text = text + array3[7].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24076)) + MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24084);
                }
                if (ismac)
                {
                    array2 = md.ComputeHash(Encoding.Unicode.GetBytes(efdEKmSxh()));
                    text += array2[3].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24090));
                    text = text + array2[11].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24098)) + MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24106);
                }
                else
                {
                    array3 = md.ComputeHash(Encoding.Unicode.GetBytes(text));
                    text += array3[15].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24112));
                    text = text + array3[7].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24120)) + MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24128);
                }
                if (isharddisk)
                {
                    array2 = md.ComputeHash(Encoding.Unicode.GetBytes(e0B10j3Z6()));
                    text += array2[3].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24134));
                    text = text + array2[11].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24142)) + MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24150);
                }
                else
                {
                    array3 = md.ComputeHash(Encoding.Unicode.GetBytes(text));
                    text += array3[2].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24156));
                    text = text + array3[14].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24164)) + MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24172);
                }
                if (iscpu)
                {
                    array2 = md.ComputeHash(Encoding.Unicode.GetBytes(ePPYxXx3d()));
                    text += array2[3].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24178));
                    text = text + array2[11].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24186)) + MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24194);
                }
                else
                {
                    array3 = md.ComputeHash(Encoding.Unicode.GetBytes(text));
                    text += array3[1].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24200));
                    text = text + array3[9].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24208)) + MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24216);
                }
                if (isbios)
                {
                    array2 = md.ComputeHash(Encoding.Unicode.GetBytes(eOsuYyuka()));
                    text += array2[3].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24222));
                    // The final group appends no trailing resource string, unlike the five groups
                    // before it.
                    text += array2[11].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24230));
                }
                else
                {
                    // Here the hash covers all five earlier groups, including their trailing
                    // resource strings.
                    array3 = md.ComputeHash(Encoding.Unicode.GetBytes(text));
                    text += array3[6].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24238));
                    text += array3[8].ToString(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(24246));
                }
            }
            // The string is returned after the lock is released, and text has been assigned on
            // every path by this point.
            return text;
        }
    }
}
