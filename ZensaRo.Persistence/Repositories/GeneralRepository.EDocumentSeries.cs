/*
 * Writes document series prefixes into the Sayaclar table through parameterized UPDATE statements,
 * one per TIP value in a fixed order, and turns any exception into a false result.
 */
using ZensaRo.Domain.Entities.General;
using ZensaRo.Domain.Repositories;
using ZensaRo.Persistence.Abstractions;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Persistence.Repositories;

public partial class GeneralRepository : GenericRepository<Sehirler>, IGeneralRepository
{
    public async Task<bool> SaveEDocumentSeriesAsync(string eInvoiceSeries, string eArchiveSeries, string eDispatchSeries)
    {
        // The statements share no transaction, so if a later one throws, the earlier ones stay
        // written while false is returned.
        try
        {
            // SIRALAMA: Önce FATURANO_SF (e-Fatura), Sonra FATURANO_MO (e-Arşiv), Son FATURANO_SI (e-İrsaliye)
            await _appDbContext.Database.ExecuteSqlRawAsync("UPDATE Sayaclar SET BELGENO = @Deger WHERE TIP = @Tip",
                new SqlParameter("@Deger", eInvoiceSeries?.Trim() ?? string.Empty),
                new SqlParameter("@Tip", "FATURANO_SF"));

            // A null series writes an empty string here and in the update above, which clears the
            // stored value.
            await _appDbContext.Database.ExecuteSqlRawAsync("UPDATE Sayaclar SET BELGENO = @Deger WHERE TIP = @Tip",
                new SqlParameter("@Deger", eArchiveSeries?.Trim() ?? string.Empty),
                new SqlParameter("@Tip", "FATURANO_MO"));

            // e-İrsaliye alanı son sırada ve opsiyonel doldurulabilir
            if (!string.IsNullOrWhiteSpace(eDispatchSeries))
            {
                // Blank input skips this statement and leaves the stored FATURANO_SI value
                // untouched.
                await _appDbContext.Database.ExecuteSqlRawAsync("UPDATE Sayaclar SET BELGENO = @Deger WHERE TIP = @Tip",
                    new SqlParameter("@Deger", eDispatchSeries.Trim()),
                    new SqlParameter("@Tip", "FATURANO_SI"));
            }

            // A TIP with no matching row updates nothing but still returns true.
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Null and false both give H; only true gives E.
    /// </summary>
    internal static string ToYesNoFlag(bool? value)
    {
        if (value == null || !value.Value)
        {
            return "H";
        }
        return "E";
    }
}
