/*
 * Decrypts the program's own stored values (Lisans module rows, the e-document secret key): base64
 * text holding a 16-byte IV followed by AES-CBC data, with the key taken as the SHA-256 of the
 * given password. Text that can't be read this way comes back empty, which callers skip.
 */
using System.Security.Cryptography;
using System.Text;

namespace ZensaRo.Infrastructure.Security;

public static class Crypto
{
    public static string SifreyiCozAES(string cipherText, string password)
    {
        try
        {
            var data = Convert.FromBase64String(cipherText);
            using var aes = Aes.Create();
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(password));
            return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16)));
        }
        catch (Exception ex) when (ex is FormatException or CryptographicException or ArgumentException)
        {
            return string.Empty;
        }
    }
}
