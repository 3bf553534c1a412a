/*
 * Builds licence codes from the current UTC year followed by random characters from A–Z and 0–9,
 * drawn from a cryptographic random source.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ZensaRo.Option.Classes;

public static class RaporLicenseCodeGenerator
{
    private const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

    /// <summary>
    /// The length includes the year: Generate(10) gives the four digits of the year plus six random
    /// characters. Lengths of 4 or less throw ArgumentOutOfRangeException.
    /// </summary>
    public static string Generate(int length)
    {
        if (length <= 4)
            throw new ArgumentOutOfRangeException(nameof(length), "Uzunluk en az 5 olmalıdır.");

        var year = DateTime.UtcNow.Year.ToString();

        var remaining = length - year.Length;
        if (remaining <= 0)
            return year;

        var sb = new StringBuilder(length);
        sb.Append(year);

        var bytes = new byte[remaining];
        RandomNumberGenerator.Fill(bytes);

        for (var i = 0; i < remaining; i++)
        {
            // Each random byte is reduced modulo the 36 characters of the alphabet to pick one
            // character.
            var idx = bytes[i] % Alphabet.Length;
            sb.Append(Alphabet[idx]);
        }

        return sb.ToString().ToUpperInvariant();
    }
}
