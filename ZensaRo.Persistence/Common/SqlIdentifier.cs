/*
 * Checks a database or company code before it is placed into SQL text.
 */
using System.Text.RegularExpressions;

namespace ZensaRo.Persistence.Common;

/// <summary>
/// SQL ifadelerinde veritabanı adları (server ve USE'lerde [] içine yazılacak ad)
/// için güvenli giriş koruması sağlar.
/// </summary>
public static class SqlIdentifier
{
    /// <summary>
    /// The first character must be a letter or underscore, then only letters, digits or
    /// underscores: 'Db_01' passes, '1Db' and 'Db-01' throw.
    /// </summary>
    private static readonly Regex SafeName = new(@"^[A-Za-z_][A-Za-z0-9_]*$", RegexOptions.Compiled);

    public static string EnsureSafeDatabaseName(string name)
    {
        // Testing for null first gives a null name the same ArgumentException instead of letting
        // it reach IsMatch.
        if (string.IsNullOrWhiteSpace(name) || !SafeName.IsMatch(name))
        {
            throw new ArgumentException(
                $"'{name}' geçerli bir veritabanı/şirket kodu değil. Yalnızca harf, rakam ve alt çizgi kullanılabilir ve harf/alt çizgi ile başlamalıdır.");
        }
        return name;
    }
}
