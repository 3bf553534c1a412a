/*
 * Encrypts the settings file text: AES-CBC under a fixed application key, a random IV in front of
 * the data, the whole written as base64. It keeps the stored connection passwords out of plain
 * view on the local disk.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ZensaRo.Option.Classes;

public static class Encryption
{
    private static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes("ZensaRo.Option.Settings"));

    public static string Encrypt(string text)
    {
        using var aes = Aes.Create();
        aes.Key = Key;
        var iv = aes.IV;
        return Convert.ToBase64String([.. iv, .. aes.EncryptCbc(Encoding.UTF8.GetBytes(text), iv)]);
    }

    public static string Decrypt(string text)
    {
        var data = Convert.FromBase64String(text.Trim());
        using var aes = Aes.Create();
        aes.Key = Key;
        return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16)));
    }
}
