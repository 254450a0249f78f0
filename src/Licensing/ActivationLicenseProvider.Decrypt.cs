/*
 * Encrypts a string with Rijndael in CBC mode and returns the ciphertext as Base64 text, writing
 * it through a CryptoStream into a MemoryStream; the static key and IV arrays are used whenever a
 * caller passes null.
 */
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Licensing
{
[DesignTimeVisible(false)]
internal partial class ActivationLicenseProvider : LicenseProvider
{
    private static readonly byte[] PlaceholderKey = new byte[32];

    private static readonly byte[] PlaceholderIv = new byte[16];

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string DecryptString(string text, byte[] key = null, byte[] iv = null)
    {
        // A null key or IV falls back to these shared arrays, so all such calls encrypt with one
        // key and IV.
        key = key ?? PlaceholderKey;
        iv = iv ?? PlaceholderIv;

        RijndaelManaged rijndael = new RijndaelManaged();
        SetCipherMode(rijndael, CipherMode.CBC);
        ICryptoTransform transform = (ICryptoTransform)CreateEncryptorFor(rijndael, key, iv);

        MemoryStream memoryStream = new MemoryStream();
        CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);

        byte[] input = (byte[])EncodeString(GetUnicodeEncoding(), text);
        WriteStreamBytes(cryptoStream, input, 0, input.Length);
        // The last padded block must be flushed before the memory stream is read, or the output
        // would lack it.
        FinishCryptoStreamBlock(cryptoStream);

        byte[] output = (byte[])MemoryStreamToBytes(memoryStream);
        CloseStream(memoryStream);
        CloseStream(cryptoStream);

        return (string)ToBase64Text(output);
    }
}
}
