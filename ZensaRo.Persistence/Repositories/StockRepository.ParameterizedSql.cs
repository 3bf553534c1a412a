/*
 * Stock queries and updates that send raw SQL through the shared field context, always binding caller
 * values as SqlParameter objects. Reads map rows either onto entity sets with FromSqlRaw or onto
 * an unmapped row type with SqlQueryRaw. Writes run ExecuteSqlRawAsync and turn any exception into
 * a false result, so callers see success or failure but never the cause. The methods share only context
 * and need no particular call order.
 */
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Domain.Repositories;
using ZensaRo.Persistence.Abstractions;
using Microsoft.EntityFrameworkCore;


using Microsoft.Data.SqlClient;
using System.Linq;
namespace ZensaRo.Persistence.Repositories
{
    public partial class StockRepository : GenericRepository<Domain.Entities.Stock.Stoklar>, IStockRepository
    {
        /// <summary>
        /// Returns a one-row list whose Bakiye sums TemelMiktar for one stock, direction GC and
        /// warehouse, up to and including Tarih; ISNULL makes it 0 when nothing matches.
        /// </summary>
        public async Task<List<StBakiyesi>> GetStockMovementList(int StokID, int DepoID, DateTime Tarih, string Tip)
        {
            var parameters = new[]
            {
                new SqlParameter("@StokID", StokID),
                new SqlParameter("@DepoID", DepoID),
                new SqlParameter("@Tarih", Tarih),
                new SqlParameter("@Tip", Tip ?? string.Empty)
                };

            // Null DepoID rows are compared as -1, so passing DepoID -1 selects movements with no
            // warehouse.
            var result = await context.StBakiyesi.FromSqlRaw(@$"
select ISNULL(SUM(TemelMiktar),0) as Bakiye from vw_StokHareketListesi where StokID = @StokID and GC = @Tip and isnull(DepoID,-1)=@DepoID and IslemTarihi <=@Tarih", parameters).ToListAsync();

            return result;
        }

        /// <summary>
        /// Soft-deletes every stock count row of the given day by setting Silindi, stamping the
        /// edit time and writing an empty string as the editing user.
        /// </summary>
        public async Task<bool> ProcessedStockCounting(DateTime Tarih, string kullanici)
        {
            var parameters = new[]
           {
               new SqlParameter("@DuzenlemeYapanKullanici", ""),
                new SqlParameter("@tarih",Convert.ToDateTime(Tarih.ToString("yyyy-MM-dd")))
                };

            string sqlUpdate = @" update StokSayim set Silindi = 1,DuzenlemeTarihi = GETDATE(),DuzenlemeYapanKullanici = @DuzenlemeYapanKullanici Where Tarih = @tarih ";

            try
            {
                await context.Database.ExecuteSqlRawAsync(sqlUpdate, parameters);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Loads every non-deleted service row with this code and counts them in memory, so 0 means
        /// no such service item.
        /// </summary>
        public async Task<int> GetServiceStockAsync(string StokKodu)
        {
            var parameters = new[]
            {
                new SqlParameter("@StokKodu", StokKodu),
                };
            var result = await context.Stoklar.FromSqlRaw(@$"Select * From Stoklar (NOLOCK) Where StokKod = @StokKodu and Silindi = 0 and Hizmet = 1", parameters).ToListAsync();
            return result.Count;
        }

        public async Task<SonStokFiyat> GetStockPriceListAsync(string BirimKodu, string StokKodu)
        {
            var parameters = new[]
            {
                  new SqlParameter("@BirimKodu",BirimKodu),
                  new SqlParameter("@StokKod",StokKodu),
                };

            // StokID comes from the active, non-deleted stock with this code; only price type 'A'
            // for the unit is read, and the result is null when no row exists.
            var result = await context.SonStokFiyat.FromSqlRaw(@$"
select Top 1 sira,(select DovizKod from Dovizler where DovizID=SF.DovizID) as DovizKod from StokFiyatlar SF
                                            where StokID = (Select S.StokID From Stoklar S(NOLOCK) Where S.StokKod = @StokKod and S.Silindi = 0 and S.Durumu = 1)
                                            and Tip = 'A' and BirimKodu= @BirimKodu", parameters).FirstOrDefaultAsync();

            return result;
        }

        public async Task<StockPriceUpdateLookup?> GetStockPriceUpdateLookupAsync(int stokId, string tip, int sira, string birimKodu)
        {
            SqlParameter[] parameters =
            [
                new SqlParameter("@StokID", stokId),
                new SqlParameter("@Tip", tip),
                new SqlParameter("@Sira", sira),
                new SqlParameter("@BirimKodu", birimKodu ?? string.Empty)
            ];

            // The newest StokFiyatID wins through the descending order; a missing currency falls
            // back to 'TL' and the source type and margin to 0.
            string sql = @"
SELECT TOP 1
    SF.StokFiyatID,
    ISNULL((SELECT TOP 1 D.DovizKod FROM Dovizler D WHERE D.DovizID = SF.DovizID), 'TL') AS DovizKod,
    SF.BirimKodu,
    SF.BirimAdi,
    ISNULL(SF.KaynakTuru, 0) AS KaynakTuru,
    ISNULL(SF.KarMarji, 0) AS KarMarji
FROM StokFiyatlar SF WITH (NOLOCK)
WHERE SF.StokID = @StokID
  AND SF.Tip = @Tip
  AND SF.Sira = @Sira
  AND SF.BirimKodu = @BirimKodu
ORDER BY SF.StokFiyatID DESC";

            StockPriceUpdateLookupRow? row = (await context.Database
                .SqlQueryRaw<StockPriceUpdateLookupRow>(sql, parameters)
                .ToListAsync())
                .FirstOrDefault();

            // The pattern is true for a null row, a null ID or an ID of zero or less, so after
            // this check StokFiyatID.Value is known to hold a positive number.
            if (row?.StokFiyatID is not > 0)
            {
                return null;
            }

            return new StockPriceUpdateLookup
            {
                StokFiyatID = row.StokFiyatID.Value,
                DovizKod = row.DovizKod,
                BirimKodu = row.BirimKodu,
                BirimAdi = row.BirimAdi,
                KaynakTuru = row.KaynakTuru ?? 0,
                KarMarji = row.KarMarji ?? 0
            };
        }

        public async Task<bool> UpdateStockModelDataTable(int stokID)
        {
            var parameters = new[]
             {
                new SqlParameter("@StokID",stokID)
                };

            // Clears the stored ModelDataTable for one stock; the affected row count is ignored,
            // so an unknown StokID still returns true.
            string sqlUpdate = @"
                                Update Stoklar Set ModelDataTable = NULL where StokID = @StokID";

            try
            {
                await context.Database.ExecuteSqlRawAsync(sqlUpdate, parameters);

                return true;

            }
            catch (Exception)
            {
                return false;

            }
        }

        public async Task<List<IstisnaKodlari>> GetExemptionCodeListAsync(string Grubu)
        {
            var parameters = new[]
          {
                new SqlParameter("@Grubu",Grubu),

                };

            // Returns an empty list when the group has no codes.
            var result = await context.IstisnaKodlari.FromSqlRaw(@$"SELECT   ID, Kodu,Adi, Grubu, Orani FROM   IstisnaKodlari where  Grubu= @Grubu", parameters).ToListAsync();

            return result;
        }

        public async Task<bool> WarehouseBalancingProcess(int DepoId)
        {
            var parameters = new[]
          {
                new SqlParameter("@DepoID",DepoId),

                };

            // Touches every movement of every stock whose DepoID is null or empty, giving all of
            // them the passed warehouse; true is returned even when no row changed.
            string sql = @"update StokHareketleri set DepoID = @DepoID where StokHareketleriID IN (select SH.StokHareketleriID from StokHareketleri SH(NOLOCK) where SH.DepoID IS NULL or SH.DepoID = '')";

            try
            {

                await context.Database.ExecuteSqlRawAsync(sql, parameters);
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }
    }
}
