/*
 * Serves stock-card, price, balance, unit, warehouse and transaction lookups, mostly through
 * parameterized raw SQL run on the shared AppDbContext, plus two routines that soft-delete a day's
 * stock counts. Latest prices are always the StokFiyatlar row with the highest StokFiyatID for a
 * given StokID, Tip and Sira, whether fetched per card in GetByStockIdAsync or in bulk in
 * GetLatestPricesByStockIdsAsync. Balances sum quantities with 'C' rows counted negative and other
 * rows positive. Transaction listing builds a query from the filter, counts it, then returns one
 * page ordered newest first.
 */
using MediatR;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Application.Models.Stock.Entity;
using vw_StoklarListesi = ZensaRo.Domain.Entities.Stock.vw_StoklarListesi;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using ZensaRo.Persistence.Abstractions;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;




namespace ZensaRo.Persistence.Repositories
{
    public partial class StockRepository : GenericRepository<Stoklar>, IStockRepository
    {
        /// <summary>
        /// Shared by every method below for EF sets, raw SQL queries and ExecuteSqlRawAsync, so all
        /// of them run on the same context instance.
        /// </summary>
        AppDbContext context;

        ///_____________________________________Stock Card Procedures_____________________________________ 
        public async Task<List<vw_StoklarListesi>> GetByStockIdAsync(int id)
        {

            SqlParameter paramID = new SqlParameter("@StokID", id);
            // Returns every Stoklar column plus eight price columns; each subquery takes the
            // newest row by StokFiyatID for one Tip and Sira, with purchase prices read from Fiyat
            // and sales prices from Tutar, rounded to DECIMAL(18,2) and turned into 0 when no row
            // exists.
            var result = await context.vw_StoklarListesi.FromSqlRaw(@"select *,

ISNULL((Select TOP(1) CAST(F.Fiyat as DECIMAL(18,2)) From StokFiyatlar F(NOLOCK) Where F.StokID = S.StokID and F.Tip = 'A' and F.Sira = 1 order by F.StokFiyatID desc),0) AlisFiyat1,
	    ISNULL((Select TOP(1) CAST(F.Fiyat as DECIMAL(18,2)) From StokFiyatlar F(NOLOCK) Where F.StokID = S.StokID and F.Tip = 'A' and F.Sira = 2 order by F.StokFiyatID desc ),0) AlisFiyat2,
	    ISNULL((Select TOP(1) CAST(F.Fiyat as DECIMAL(18,2)) From StokFiyatlar F(NOLOCK) Where F.StokID = S.StokID and F.Tip = 'A' and F.Sira = 3 order by F.StokFiyatID desc ),0) AlisFiyat3,
	    ISNULL((Select TOP(1) CAST(F.Fiyat as DECIMAL(18,2)) From StokFiyatlar F(NOLOCK) Where F.StokID = S.StokID and F.Tip = 'A' and F.Sira = 4 order by F.StokFiyatID desc ),0) AlisFiyat4,
	    ISNULL((Select TOP(1) CAST(F.Tutar as DECIMAL(18,2)) From StokFiyatlar F(NOLOCK) Where F.StokID = S.StokID and F.Tip = 'S' and F.Sira = 1 order by F.StokFiyatID desc ),0) SatisFiyat1,
	    ISNULL((Select TOP(1) CAST(F.Tutar as DECIMAL(18,2)) From StokFiyatlar F(NOLOCK) Where F.StokID = S.StokID and F.Tip = 'S' and F.Sira = 2 order by F.StokFiyatID desc ),0) SatisFiyat2,
	    ISNULL((Select TOP(1) CAST(F.Tutar as DECIMAL(18,2)) From StokFiyatlar F(NOLOCK) Where F.StokID = S.StokID and F.Tip = 'S' and F.Sira = 3 order by F.StokFiyatID desc ),0) SatisFiyat3,
	    ISNULL((Select TOP(1) CAST(F.Tutar as DECIMAL(18,2)) From StokFiyatlar F(NOLOCK) Where F.StokID = S.StokID and F.Tip = 'S' and F.Sira = 4 order by F.StokFiyatID desc ),0) SatisFiyat4

from dbo.Stoklar S where S.StokID = @StokID", paramID)
               .ToListAsync();
           // StokID is unique in the WHERE clause, so the list holds at most one card and only
           // that first row gets its units attached.
           var stok = result.FirstOrDefault();
            if (stok != null)
            {
                // Units come from a second query because the raw SQL above cannot load the
                // StokBirimler navigation; an unknown id skips this and returns an empty list.
                var stok1 = await context.StokBirim.Where(x => x.StokID == stok.StokID).ToListAsync();
                stok.StokBirimler = stok1;
            }
            return result;
        }
        public async Task<List<vw_Stoklar>> GetByvw_StoklarAsync()
        {
            return await context.vw_Stoklar.ToListAsync();
        }
        public async Task<List<StokFiyatlar>> GetByStokFiyatlarAsync()
        {
            return await context.StokFiyatlar.ToListAsync();
        }

        /// <summary>
        /// Verilen stok ID'leri için aktif fiyatları toplu getirir (N+1 önleme).
        /// Her StokID, Tip (A/S), Sira (1-4) için en güncel StokFiyatlar kaydı alınır.
        /// </summary>
        public async Task<IReadOnlyDictionary<int, StockLatestPrices>> GetLatestPricesByStockIdsAsync(IEnumerable<int> stockIds)
        {
            // A null argument is treated as no ids, and duplicates are removed so each id gets one
            // parameter and one dictionary entry.
            var idList = stockIds?.Distinct().ToList() ?? new List<int>();
            if (idList.Count == 0)
                return new Dictionary<int, StockLatestPrices>();

            // One named parameter per id keeps the IN list parameterized; for input [5, 5, 7] the
            // list becomes [5, 7] and the clause reads "@id0,@id1".
            var paramList = idList.Select((id, i) => new SqlParameter($"@id{i}", id)).ToArray();
            var idInClause = string.Join(",", paramList.Select(p => p.ParameterName));

            // ROW_NUMBER restarts for each StokID, Tip and Sira and counts down from the highest
            // StokFiyatID, so rn = 1 keeps exactly the newest price per slot, matching what the
            // per-card subqueries pick.
            var sql = $@"
WITH Ranked AS (
  SELECT StokID, Tip, Sira, Fiyat, Tutar,
    ROW_NUMBER() OVER (PARTITION BY StokID, Tip, Sira ORDER BY StokFiyatID DESC) AS rn
  FROM StokFiyatlar WITH (NOLOCK)
  WHERE StokID IN ({idInClause}) AND Tip IN ('A','S') AND Sira IN (1,2,3,4)
)
SELECT StokID, Tip, Sira, Fiyat, Tutar FROM Ranked WHERE rn = 1";

            var rows = await context.Database.SqlQueryRaw<StokFiyatRow>(sql, paramList).ToListAsync();

            // Keys mirror the arguments of the local Fiyat and Tutar functions below; since the
            // SQL already yields one row per key, First just unwraps the single row, and null Tip
            // or Sira fall back to "" and 0 so they never match a real slot.
            var latestByKey = rows.GroupBy(r => (r.StokID!.Value, r.Tip ?? "", r.Sira ?? 0)).ToDictionary(g => g.Key, g => g.First());

            var result = new Dictionary<int, StockLatestPrices>();
            foreach (var id in idList)
            {
                // Every requested id gets an entry, even with no prices at all, so callers can
                // index the dictionary without checking for the key first.
                result[id] = new StockLatestPrices
                {
                    StokID = id,
                    AlisFiyat1 = Fiyat(1, 'A'),
                    AlisFiyat2 = Fiyat(2, 'A'),
                    AlisFiyat3 = Fiyat(3, 'A'),
                    AlisFiyat4 = Fiyat(4, 'A'),
                    SatisFiyat1 = Tutar(1, 'S'),
                    SatisFiyat2 = Tutar(2, 'S'),
                    SatisFiyat3 = Tutar(3, 'S'),
                    SatisFiyat4 = Tutar(4, 'S'),
                };
                // Purchase slots read the Fiyat column and sales slots read Tutar, as in
                // GetByStockIdAsync; a missing slot yields null here instead of that method's 0.
                decimal? Fiyat(int sira, char tip) => latestByKey.TryGetValue((id, tip.ToString(), sira), out var r) ? r.Fiyat : null;
                decimal? Tutar(int sira, char tip) => latestByKey.TryGetValue((id, tip.ToString(), sira), out var r) ? r.Tutar : null;
            }
            return result;
        }

        public async Task<List<Stoklar>> GetByStockModelCardIdAsync(int id)
        {
            SqlParameter paramID = new SqlParameter("@AnaStokID", id);
            // Loads the variant cards whose AnaStokID is the given id, with one purchase and two
            // sales price columns; these subqueries have no ORDER BY and all three read F.Fiyat,
            // unlike GetByStockIdAsync.
            var result = await context.Stoklar.FromSqlRaw(@"select Boyut_Guid,StokID,Barkod,StokKod,StokIsim,
ISNULL((Select TOP(1) CAST(F.Fiyat as DECIMAL(18,2)) From StokFiyatlar F(NOLOCK) Where F.StokID = S.StokID and F.Tip = 'A' and F.Sira = 1),0) AlisFiyat1,
         ISNULL((Select TOP(1) CAST(F.Fiyat as DECIMAL(18,2)) From StokFiyatlar F(NOLOCK) Where F.StokID = S.StokID and F.Tip = 'S' and F.Sira = 1),0) SatisFiyat1,
         ISNULL((Select TOP(1) CAST(F.Fiyat as DECIMAL(18,2)) From StokFiyatlar F(NOLOCK) Where F.StokID = S.StokID and F.Tip = 'S' and F.Sira = 2),0) SatisFiyat2 from Stoklar S(NOLOCK) where S.AnaStokID = @AnaStokID", paramID).ToListAsync();
            return result;
        }
        public async Task<Stoklar> GetByNextStockIdAsync(int id)
        {
            SqlParameter paramID = new SqlParameter("@ID", id);
            // Finds the nearest non-deleted, non-service card with a higher StokID; AsEnumerable
            // makes FirstOrDefault run on the client, and null comes back when the given id is
            // already the last card.
            var result = context.Stoklar.FromSqlRaw(@"
        SELECT * 
        FROM Stoklar AS S (NOLOCK)
        WHERE S.Silindi = 0 
          AND Hizmet = 0 
          AND S.StokID > @ID
        ORDER BY S.StokID ASC
    ", paramID)
    .AsEnumerable()
    .FirstOrDefault();

            return result;
        }
        public async Task<Stoklar> GetByPreviousStockIdAsync(int id)
        {
            SqlParameter paramID = new SqlParameter("@ID", id);
            // Mirror of the next-card lookup: descending order puts the closest lower StokID
            // first, and null means there is no earlier card.
            var result = context.Stoklar
        .FromSqlRaw(@"
        SELECT * 
        FROM Stoklar AS S (NOLOCK)
        WHERE S.Silindi = 0 
          AND Hizmet = 0 
          AND S.StokID < @ID
        ORDER BY S.StokID desc
    ", paramID)
        .AsEnumerable()
        .FirstOrDefault();

            return result;
        }
        public async Task<StBakiye> GetByBalanceToStockIdAsync(int id)
        {
            SqlParameter paramID = new SqlParameter("@StokID", id);
            // The balance figure comes from the database function dbo.StokBakiye; the result is
            // null when no card has this StokID.
            StBakiye result = await context.StBakiye.FromSqlRaw(@"select StokKod,StokIsim,dbo.StokBakiye(@StokID) Bakiye from Stoklar Where StokID = @StokID", paramID).FirstOrDefaultAsync();
            // A fresh parameter is built because an SqlParameter already attached to one command
            // cannot be added to another.
            SqlParameter paramID1 = new SqlParameter("@StokID", id);

            // Per warehouse and serial number, 'C' rows subtract and others add, so 5 in and 2 out
            // leave 3; blank serials are dropped, only positive totals are kept, and the LEFT JOIN
            // lists serials without a warehouse under empty code and name.
            var StBakiyeSeri = await context.StBakiyeSeri.FromSqlRaw(@"select 
        ISNULL(D.DepoKod,'') DepoKod,ISNULL(D.DepoIsim,'') DepoIsim,SeriNo,CAST(SUM((CASE WHEN GC = 'C' THEN -1 * Miktar ELSE Miktar END)) as DECIMAL(18,2)) Bakiye ,
        MAX(Aciklama1) Aciklama1,
        MAX(Aciklama2) Aciklama2,
        MAX(Aciklama3) Aciklama3,
        MAX(Aciklama4) Aciklama4
        from StokSeri S(NOLOCK) 
        Left Join Depolar D(NOLOCK)
        ON S.DepoID = D.DepoID
        Where   S.Silindi = 0 and
        S.StokID IN (@StokID)
        and RTRIM(SeriNo) <> ''
        Group By D.DepoKod,D.DepoIsim,SeriNo
        having CAST(SUM((CASE WHEN GC = 'C' THEN -1 * Miktar ELSE Miktar END)) as DECIMAL(18,2)) > 0", paramID1).ToListAsync();
            if (result != null)
            {
                // Starting from an empty list means a found card never carries a null serial list.
                result.StBakiyeSeri = new List<StBakiyeSeri>();
                if (StBakiyeSeri != null || StBakiyeSeri.Any())
                {
                    result.StBakiyeSeri = StBakiyeSeri;
                }
            }
            return result;
        }
        public async Task<Depolar> GetByWarehouseModelWarehouseCodeAsync(int DepoKodu)
        {
            SqlParameter paramID = new SqlParameter("@DepoKodu", DepoKodu);
            // Only active warehouses match, and the integer argument is compared with DepoKod.
            var result = await context.Depolar.FromSqlRaw(@"Select * From Depolar D(NOLOCK) Where D.Aktif = 1 and D.DepoKod = @DepoKodu", paramID).FirstOrDefaultAsync();
            return result;
        }
        public async Task<StokBirim> GetByStockUnitModelUnitCodeAsync(string BirimKodu, int StokID)
        {
            SqlParameter paramID = new SqlParameter("@BirimKodu", BirimKodu);
            SqlParameter paramStokID = new SqlParameter("@StokID", StokID);
            // A unit is looked up by both code and StokID, since the same unit code can exist for
            // many cards.
            var result = await context.StokBirim.FromSqlRaw(@"Select * From StokBirim B(NOLOCK) Where B.BirimKodu = @BirimKodu and B.StokID = @StokID", paramID, paramStokID).FirstOrDefaultAsync();
            return result;
        }
        public async Task<OlcuBirimleri> GetByUnitsOfMeasurementModelUnitCodeAsync(string BirimKodu)
        {
            SqlParameter paramID = new SqlParameter("@BirimKodu", BirimKodu);
            // Reads from the Birimler table into the OlcuBirimleri set by unit code alone, without
            // any stock filter.
            var result = await context.OlcuBirimleri.FromSqlRaw(@"Select * From Birimler B(NOLOCK) Where B.BirimKodu = @BirimKodu", paramID).FirstOrDefaultAsync();
            return result;
        }
        public async Task<Stoklar> GetStockWithStockCodeAsync(string StokKodu)
        {
            SqlParameter paramID = new SqlParameter("@StokKodu", StokKodu);
            // Excludes deleted and service cards, while GetStockCardWithStockCodeAsync below
            // matches any card with the code.
            var result = await context.Stoklar.FromSqlRaw(@"select * from Stoklar S(NOLOCK) Where Silindi = 0 and Hizmet = 0 and StokKod = @StokKodu", paramID).FirstOrDefaultAsync();
            return result;
        }
        public async Task<Stoklar> GetStockCardWithStockCodeAsync(string StokKodu)
        {
            SqlParameter paramID = new SqlParameter("@StokKodu", StokKodu);
            var result = await context.Stoklar.FromSqlRaw(@"select * from Stoklar S(NOLOCK) Where  StokKod = @StokKodu", paramID).FirstOrDefaultAsync();
            return result;
        }
        ///_______________________________________ Stock Transaction Procedures ____________________________

        public async Task<GetStockTransactionListResponse> GetStockTransactionListOptinalFilterAsync(StockTransactionListFilter request, int PageNumber, int PageSize)
        {
            // The base query is built from the filter; nothing runs against the database until a
            // count or list call.
            IQueryable<vw_StokHareketListesi> transactionList = StockTransactionListQuery(request);
            var response = new GetStockTransactionListResponse();
            response.PageNumber = PageNumber;
            response.PageSize = PageSize;

            response.TotalCount = await transactionList
             .AsNoTracking()
             .TagWith("GetStockTransactionListAsync.Count")
             .CountAsync();

            // Pages are rounded up: 45 rows with PageSize 20 give 2.25, which becomes 3.
            var totalPages = ((double)response.TotalCount / PageSize);
            int roundedTotalPages = Convert.ToInt32(Math.Ceiling(totalPages));

            // With PageNumber 3 and PageSize 20, rows 41 to 60 of the newest-first order are
            // returned.
            var itemList = await transactionList
                .OrderByDescending(x => x.KayitTarihi)
                .Skip((PageNumber - 1) * PageSize).Take(PageSize).ToListAsync();
            response.vw_StokHareketListesi = itemList;
            response.TotalPages = roundedTotalPages;
            return response;

        }

        /// <summary>
        /// The movement rows of vw_StokHareketListesi narrowed by every filter value that is set;
        /// group, warehouse and customer ids of 0 mean no filter; the view names the customer by CariKod.
        /// </summary>
        private IQueryable<vw_StokHareketListesi> StockTransactionListQuery(StockTransactionListFilter f)
        {
            IQueryable<vw_StokHareketListesi> q = context.vw_StokHareketListesi;
            if (f.StatusIds.HasValue) q = q.Where(x => x.Durumu == f.StatusIds);
            if (!string.IsNullOrWhiteSpace(f.StockCodeStart)) q = q.Where(x => string.Compare(x.StokKod, f.StockCodeStart) >= 0);
            if (!string.IsNullOrWhiteSpace(f.StockCodeEnd)) q = q.Where(x => string.Compare(x.StokKod, f.StockCodeEnd) <= 0);
            if (!string.IsNullOrWhiteSpace(f.StockName)) q = q.Where(x => x.StokIsim.Contains(f.StockName));
            if (f.StockId > 0) q = q.Where(x => x.StokID == f.StockId);
            if (!string.IsNullOrWhiteSpace(f.Barcode)) q = q.Where(x => x.Barkod == f.Barcode);
            if (!string.IsNullOrWhiteSpace(f.DocumentNumber)) q = q.Where(x => x.BelgeNo.Contains(f.DocumentNumber));
            if (f.CustomerId > 0) q = q.Where(x => context.Cariler.Any(c => c.CariID == f.CustomerId && c.CariKod == x.CariKod));
            if (f.GroupCode1Ids > 0) q = q.Where(x => x.GrupKodu1ID == f.GroupCode1Ids);
            if (f.GroupCode2Ids > 0) q = q.Where(x => x.GrupKodu2ID == f.GroupCode2Ids);
            if (f.GroupCode3Ids > 0) q = q.Where(x => x.GrupKodu3ID == f.GroupCode3Ids);
            if (f.GroupCode4Ids > 0) q = q.Where(x => x.GrupKodu4ID == f.GroupCode4Ids);
            if (f.GroupCode5Ids > 0) q = q.Where(x => x.GrupKodu5ID == f.GroupCode5Ids);
            if (f.GroupCode6Ids > 0) q = q.Where(x => x.GrupKodu6ID == f.GroupCode6Ids);
            if (f.WarehouseIdIds > 0) q = q.Where(x => x.DepoID == f.WarehouseIdIds);
            if (f.TransactionDateStart.HasValue) q = q.Where(x => x.IslemTarihi >= f.TransactionDateStart);
            if (f.TransactionDateEnd.HasValue) q = q.Where(x => x.IslemTarihi <= f.TransactionDateEnd);
            return q;
        }

        public async Task<decimal> GetByStockTakingBalanceAsync(int stokid, int depoId, DateTime date)
        {
            var currentTime = DateTime.Now.ToLongTimeString() ?? DateTime.Now.ToString();
            // Keeps the day of the date argument but adds the current time of day, by formatting
            // both as text in the current culture and parsing the result back.
            var dateCurrent = Convert.ToDateTime(date.ToLongDateString() + " " + currentTime);
            var param = new SqlParameter[] 
            {
                new SqlParameter("@StokID", System.Data.SqlDbType.Int){Value = stokid},
                new SqlParameter("@DepoID", System.Data.SqlDbType.BigInt){Value = depoId},
                new SqlParameter("@Tarih", System.Data.SqlDbType.DateTime){Value = dateCurrent}
            };
            // Sums TemelMiktar over processed, non-deleted movements up to the combined moment,
            // with 'C' rows negative; ISNULL gives 0 when no movement matches.
            var result = await context.StBakiyesi.FromSqlRaw(@"
        SELECT ISNULL(SUM(CASE WHEN GC = 'C' THEN -1 * TemelMiktar ELSE TemelMiktar END),0) AS Bakiye
        FROM StokHareketleri (NOLOCK)
        WHERE StokID = @StokID 
          AND Islenmis = 1 
          AND Silindi = 0 
          AND ISNULL(DepoID,0)= @DepoID 
          AND IslemTarihi <= @Tarih
    ", param).FirstOrDefaultAsync();
            return result.Bakiye;
        }
        /// <summary>
        /// Plain EF lookup on the card's own barcode with no deleted or service filter.
        /// </summary>
        public async Task<Stoklar> GetByStockWithBarcodeAsync(string Barkod) => await context.Stoklar.Where(x => x.Barkod == Barkod).FirstOrDefaultAsync();

        public async Task<Stoklar> GetByStockWithBarcodeFromStokUnitAsync(string Barkod)
        {
            SqlParameter x = new SqlParameter("@Barkod", Barkod);
            // The StokBirim set is used only to read StokID from the first unit whose
            // barcode matches; the full card is then loaded by that id.
            var result = await context.StokBirim.FromSqlRaw("select S.* from StokBirim S(NOLOCK) Where Barkod = @Barkod", x).FirstOrDefaultAsync();
            if (result == null)
                return null;
            return await context.Stoklar.Where(x => x.StokID == result.StokID).FirstOrDefaultAsync();
        }


        public async Task<bool> StockCensusCancellation(DateTime Tarih)
        {
            // Formatting to yyyy-MM-dd and parsing back drops the time, so only counts stored at
            // midnight of that day match the equality test.
            SqlParameter paramTarih = new SqlParameter("@Tarih", Convert.ToDateTime(Tarih.ToString("yyyy-MM-dd")));
            var result = await context.StokSayimIDs.FromSqlRaw(@"select ID from StokSayim (NOLOCK) Where Silindi = 0 and Tarih = @Tarih", paramTarih).ToListAsync();
            if (result != null)
            {
                // Each count is soft-deleted by its own UPDATE, setting Silindi and the deletion
                // time, and no row is removed.
                foreach (var item in result)
                {
                    SqlParameter paramKullanici = new SqlParameter("@Kullanici", "");
                    SqlParameter paramID = new SqlParameter("@ID", item.ID);
                    await context.Database.ExecuteSqlRawAsync(@"
       Update StokSayim Set Silindi = 1,SilenKullanici = @Kullanici,SilinenTarih=GETDATE() Where ID = @ID", paramKullanici, paramID);
                }
                    // True means at least one count was found and marked deleted; false means none
                    // existed for that day.
                    if (result.Count > 0)
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        public async Task<bool> ProcessedStockCensusCancellation(DateTime Tarih)
        {
            SqlParameter paramKullanici = new SqlParameter("@Kullanici", "");
            SqlParameter paramTarih = new SqlParameter("@Tarih", Convert.ToDateTime(Tarih.ToString("yyyy-MM-dd")));
            string query = @"
      Update StokHareketleri Set Silindi = 1,SilenKullanici = @Kullanici,SilinenTarih=GETDATE() Where Tip = 'SS' and Silindi=0  and convert(date, IslemTarihi, 110) = @Tarih
";
            try
            {
                // True is returned even when no row matched, because the affected-row count is not
                // checked.
                await context.Database.ExecuteSqlRawAsync(query, paramKullanici, paramTarih);
                return true;
            }
            catch (Exception ex)
            {

                // Any database error ends up here and is reported only as false; the exception
                // itself is not passed on.
                return false;

            }
        }

        private object DbNullIfEmpty(object value)
        {
            // Null becomes an empty string through Convert.ToString, so null, empty and
            // whitespace-only values all map to DBNull.Value, while other values pass through
            // unchanged.
            return string.IsNullOrWhiteSpace(Convert.ToString(value)) ? DBNull.Value : value;

        }
    }
}
