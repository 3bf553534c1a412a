/*
 * Serves the stock module's raw-SQL queries: lists of uncounted stock, removal of linked stock
 * transactions, warehouse balances and stock cost. Uncounted-stock lists
 * are built two ways. With a chosen warehouse, balances come from vw_r_DepoBakiye and any count
 * for that warehouse excludes a stock. Without one, balances come from dbo.StokBakiye and only
 * counts dated inside the filter's range exclude a stock. The paged methods first run a COUNT with
 * the same filters and parameters, then fetch one page with OFFSET/FETCH, while the V2 list
 * returns every row unpaged. The list methods turn any exception into a response with a null list
 * and zero totals; the delete, balance and cost methods let exceptions propagate.
 */
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using ZensaRo.Persistence.Abstractions;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System.Data;

namespace ZensaRo.Persistence.Repositories;

public partial class StockRepository : GenericRepository<Stoklar>, IStockRepository
{
    /// <summary>
    /// Returns one page of uncounted stock and the totals for the whole result. PageNumber is
    /// normalised before use, and the normalised value is echoed back in the response.
    /// </summary>
    public async Task<GetSayilmayanStoklarListesiResponse> GetWarehouseBasedCountList(ResetUncountedStocksFilter resetUncountedStocksFilter, int PageNumber, int PageSize)
    {
        try
        {
            // A null group becomes DBNull, so its "@GrupN IS NULL" test is true and that group
            // filter is skipped.
            SqlParameter[] parameters =
            {
                new SqlParameter("@Grup1", resetUncountedStocksFilter.Group1 ?? (object)DBNull.Value),
                new SqlParameter("@Grup2", resetUncountedStocksFilter.Group2 ?? (object)DBNull.Value),
                new SqlParameter("@Grup3", resetUncountedStocksFilter.Group3 ?? (object)DBNull.Value),
                new SqlParameter("@Grup4", resetUncountedStocksFilter.Group4 ?? (object)DBNull.Value),
                new SqlParameter("@Grup5", resetUncountedStocksFilter.Group5 ?? (object)DBNull.Value),
                new SqlParameter("@Grup6", resetUncountedStocksFilter.Group6 ?? (object)DBNull.Value),
                new SqlParameter("@Tarih", resetUncountedStocksFilter.StartDate.Date),
                new SqlParameter("@Tarih2", resetUncountedStocksFilter.EndDate.Date)
            };
            // The warehouse branch ignores @Tarih/@Tarih2: a stock counted in this warehouse at
            // any time is excluded.
            if (resetUncountedStocksFilter.UseWarehouse)
            {
                // Append creates a new array, so @DepoID exists only for the warehouse queries.
                parameters = parameters.Append(new SqlParameter("@DepoID", resetUncountedStocksFilter.WarehouseID)).ToArray();
                // A stock is kept only if the view has a row for it in this warehouse (the name
                // subquery yields NULL, then 'a', when there is none) and its summed Miktar there
                // is not zero. Services and locked stock are also excluded.
                string query2 = @"
SELECT COUNT(*) 
FROM Stoklar S WITH (NOLOCK)
WHERE 
    S.Hizmet = 0 
    AND S.StokKilitle = 0
    AND ISNULL((SELECT DepoIsim FROM vw_r_DepoBakiye 
                WHERE StokID=S.StokID AND DepoID=@DepoID GROUP BY DepoIsim,StokKodu),'a')<>'a'
    AND ISNULL((SELECT ISNULL(sum(Miktar),0) FROM vw_r_DepoBakiye 
                WHERE StokID=S.StokID AND DepoID=@DepoID GROUP BY DepoIsim,StokKodu),0)<>0
    AND S.StokID NOT IN (SELECT SS.StokID FROM StokSayim SS WITH(NOLOCK) WHERE SS.DepoID=@DepoID)
    AND (@Grup1 IS NULL OR S.GrupKodu1ID=@Grup1)
    AND (@Grup2 IS NULL OR S.GrupKodu2ID=@Grup2)
    AND (@Grup3 IS NULL OR S.GrupKodu3ID=@Grup3)
    AND (@Grup4 IS NULL OR S.GrupKodu4ID=@Grup4)
    AND (@Grup5 IS NULL OR S.GrupKodu5ID=@Grup5)
    AND (@Grup6 IS NULL OR S.GrupKodu6ID=@Grup6)
";


                // COUNT(*) always returns one row; FirstOrDefault gives 0 only if the list were
                // empty.
                List<int> results = await context.Database.SqlQueryRaw<int>(query2, parameters).ToListAsync();
                int totCount = results.FirstOrDefault();
                // Example: 45 matches with PageSize 20 gives ceil(2.25) = 3 pages. PageNumber 0 or
                // negative becomes 1, giving offset 0. PageNumber 3 gives offset 40, and that page
                // holds the last 5 rows.
                int totalPages2 = (int)Math.Ceiling((double)totCount / (double)PageSize);
                PageNumber = ((PageNumber <= 0) ? 1 : PageNumber);
                int num2 = (PageNumber - 1) * PageSize;
                // Uses the same WHERE as the count, so TotalCount and the page agree. Offset and
                // size are ints formatted into the text; the filters stay parameters. ORDER BY
                // StokID keeps the pages stable.
                string query3 = $@"
SELECT *
FROM (
    SELECT 
        S.StokID,
        S.StokIsim,
        S.OlcuBirimi,
        ISNULL((SELECT ISNULL(SUM(Miktar),0) FROM vw_r_DepoBakiye 
                WHERE StokID=S.StokID AND DepoID=@DepoID GROUP BY DepoIsim,StokKodu),0) AS Bakiye,
        (SELECT DepoIsim FROM vw_r_DepoBakiye 
                WHERE StokID=S.StokID AND DepoID=@DepoID GROUP BY DepoIsim,StokKodu) AS Depo
    FROM Stoklar S WITH(NOLOCK)
    WHERE 
        S.Hizmet=0 AND S.StokKilitle=0
        AND ISNULL((SELECT DepoIsim FROM vw_r_DepoBakiye 
                    WHERE StokID=S.StokID AND DepoID=@DepoID GROUP BY DepoIsim,StokKodu),'a')<>'a'
        AND ISNULL((SELECT ISNULL(SUM(Miktar),0) FROM vw_r_DepoBakiye 
                    WHERE StokID=S.StokID AND DepoID=@DepoID GROUP BY DepoIsim,StokKodu),0)<>0
        AND S.StokID NOT IN (SELECT SS.StokID FROM StokSayim SS WITH(NOLOCK) WHERE SS.DepoID=@DepoID)
        AND (@Grup1 IS NULL OR S.GrupKodu1ID=@Grup1)
        AND (@Grup2 IS NULL OR S.GrupKodu2ID=@Grup2)
        AND (@Grup3 IS NULL OR S.GrupKodu3ID=@Grup3)
        AND (@Grup4 IS NULL OR S.GrupKodu4ID=@Grup4)
        AND (@Grup5 IS NULL OR S.GrupKodu5ID=@Grup5)
        AND (@Grup6 IS NULL OR S.GrupKodu6ID=@Grup6)
) AS T
ORDER BY StokID
OFFSET {num2} ROWS
FETCH NEXT {PageSize} ROWS ONLY;
";

                // Each mapped row is copied into a new SayilmayanStoklarListesi that carries only
                // the five listed columns.
                return new GetSayilmayanStoklarListesiResponse
                {
                    SayilmayanStoklarListesi = (await context.SayilmayanStoklarListesi.FromSqlRaw(query3, parameters).ToListAsync()).Select((SayilmayanStoklarListesi x) => new SayilmayanStoklarListesi
                    {
                        StokID = x.StokID,
                        StokIsim = x.StokIsim,
                        OlcuBirimi = x.OlcuBirimi,
                        Bakiye = x.Bakiye,
                        Depo = x.Depo
                    }).ToList(),
                    TotalCount = totCount,
                    TotalPages = totalPages2,
                    PageNumber = PageNumber,
                    PageSize = PageSize
                };
            }
            // Balance comes from dbo.StokBakiye for the stock as a whole, not per warehouse. A
            // stock is excluded only if it has a StokSayim row dated between @Tarih and @Tarih2.
            // Group values go through dbo.fnInOperationString, so a stock matches when its group
            // ID is among the rows that function returns.
            string query = @"
select COUNT(*)  from Stoklar S(NOLOCK) Where ISNULL(dbo.StokBakiye(S.StokID),0)<>0  and S.Hizmet = 0 and S.StokKilitle = 0 and
                            S.StokID NOT IN (Select SS.StokID From StokSayim SS(NOLOCK) where  SS.Tarih between @Tarih and @Tarih2)
                            and (S.GrupKodu1ID IN (SELECT * from dbo.fnInOperationString(@Grup1)) OR @Grup1 IS NULL)
                            and (S.GrupKodu2ID IN (SELECT * from dbo.fnInOperationString(@Grup2)) OR @Grup2 IS NULL)
                            and (S.GrupKodu3ID IN (SELECT * from dbo.fnInOperationString(@Grup3)) OR @Grup3 IS NULL)
                            and (S.GrupKodu4ID IN (SELECT * from dbo.fnInOperationString(@Grup4)) OR @Grup4 IS NULL)
                            and (S.GrupKodu5ID IN (SELECT * from dbo.fnInOperationString(@Grup5)) OR @Grup5 IS NULL)
                            and (S.GrupKodu6ID IN (SELECT * from dbo.fnInOperationString(@Grup6)) OR @Grup6 IS NULL)
";
            // In this branch totalPages holds the matching row count and totCount2 the page count.
            // They are returned as TotalCount and TotalPages respectively.
            List<int> results2 = await context.Database.SqlQueryRaw<int>(query, parameters).ToListAsync();
            int totalPages = results2.FirstOrDefault();
            int totCount2 = (int)Math.Ceiling((double)totalPages / (double)PageSize);
            PageNumber = ((PageNumber <= 0) ? 1 : PageNumber);
            int num = (PageNumber - 1) * PageSize;
            // Depo is returned as an empty string because no single warehouse applies here.
            // Otherwise the filters repeat the count query exactly.
            string query4 = $@"
SELECT *
FROM (
    select S.StokID,StokIsim,S.OlcuBirimi,ISNULL(dbo.StokBakiye(S.StokID),0) Bakiye, '' as Depo from Stoklar S(NOLOCK) Where ISNULL(dbo.StokBakiye(S.StokID),0)<>0  and S.Hizmet = 0 and S.StokKilitle = 0 and
                            S.StokID NOT IN (Select SS.StokID From StokSayim SS(NOLOCK) where  SS.Tarih between @Tarih and @Tarih2)
                            and (S.GrupKodu1ID IN (SELECT * from dbo.fnInOperationString(@Grup1)) OR @Grup1 IS NULL)
                            and (S.GrupKodu2ID IN (SELECT * from dbo.fnInOperationString(@Grup2)) OR @Grup2 IS NULL)
                            and (S.GrupKodu3ID IN (SELECT * from dbo.fnInOperationString(@Grup3)) OR @Grup3 IS NULL)
                            and (S.GrupKodu4ID IN (SELECT * from dbo.fnInOperationString(@Grup4)) OR @Grup4 IS NULL)
                            and (S.GrupKodu5ID IN (SELECT * from dbo.fnInOperationString(@Grup5)) OR @Grup5 IS NULL)
                            and (S.GrupKodu6ID IN (SELECT * from dbo.fnInOperationString(@Grup6)) OR @Grup6 IS NULL)
) AS T
ORDER BY StokID
OFFSET {num} ROWS
FETCH NEXT {PageSize} ROWS ONLY;
";

            List<SayilmayanStoklarListesi> stokList2 = (await context.SayilmayanStoklarListesi.FromSqlRaw(query4, parameters).ToListAsync()).Select((SayilmayanStoklarListesi x) => new SayilmayanStoklarListesi
            {
                StokID = x.StokID,
                StokIsim = x.StokIsim,
                OlcuBirimi = x.OlcuBirimi,
                Bakiye = x.Bakiye,
                Depo = x.Depo
            }).ToList();
            return new GetSayilmayanStoklarListesiResponse
            {
                SayilmayanStoklarListesi = stokList2,
                TotalCount = totalPages,
                TotalPages = totCount2,
                PageNumber = PageNumber,
                PageSize = PageSize
            };

        }
        catch (Exception)
        {
            // On any failure the list is null, not empty, so callers must check it before
            // iterating.
            return new GetSayilmayanStoklarListesiResponse
            {
                SayilmayanStoklarListesi = null,
                TotalCount = 0,
                TotalPages = 0,
                PageNumber = PageNumber,
                PageSize = PageSize
            };
        }
    }

    /// <summary>
    /// Unpaged variant of GetWarehouseBasedCountList with the same two filtering modes. It returns
    /// only the list, with no totals.
    /// </summary>
    public async Task<GetSayilmayanStoklarListesiResponseV2> GetWarehouseBasedCountListV2(ResetUncountedStocksFilter resetUncountedStocksFilter)
    {
        try
        {
            // Parameters are described as ParamSpec entries first and turned into SqlParameters by
            // ToSqlParameters only after the optional @DepoID is added. The dates are passed as
            // given, not truncated with .Date as in the paged method.
            var db = new Dictionary<string, ParamSpec>
            {
              { "@Grup1", ParamHelpers.NVarChar(resetUncountedStocksFilter.Group1) },
              { "@Grup2", ParamHelpers.NVarChar(resetUncountedStocksFilter.Group2) },
              { "@Grup3", ParamHelpers.NVarChar(resetUncountedStocksFilter.Group3) },
              { "@Grup4", ParamHelpers.NVarChar(resetUncountedStocksFilter.Group4) },
              { "@Grup5", ParamHelpers.NVarChar(resetUncountedStocksFilter.Group5) },
              { "@Grup6", ParamHelpers.NVarChar(resetUncountedStocksFilter.Group6) },
              { "@Tarih",  ParamHelpers.DateTime2(resetUncountedStocksFilter.StartDate) },
              { "@Tarih2", ParamHelpers.DateTime2(resetUncountedStocksFilter.EndDate) },
            };
            SqlParameter[] parameters;
            if (resetUncountedStocksFilter.UseWarehouse)
            {
                // @DepoID is added only here, so the non-warehouse query never receives it.
                db.Add("@DepoID", ParamHelpers.Int32(resetUncountedStocksFilter.WarehouseID));
                parameters = db.ToSqlParameters();

                // Same filters and columns as the paged warehouse query but with no OFFSET/FETCH,
                // so every match is returned in StokID order.
                string query = @"
SELECT *
FROM (
    SELECT 
        S.StokID,
        S.StokIsim,
        S.OlcuBirimi,
        ISNULL((SELECT ISNULL(SUM(Miktar),0) FROM vw_r_DepoBakiye 
                WHERE StokID=S.StokID AND DepoID=@DepoID GROUP BY DepoIsim,StokKodu),0) AS Bakiye,
        (SELECT DepoIsim FROM vw_r_DepoBakiye 
                WHERE StokID=S.StokID AND DepoID=@DepoID GROUP BY DepoIsim,StokKodu) AS Depo
    FROM Stoklar S WITH(NOLOCK)
    WHERE 
        S.Hizmet=0 AND S.StokKilitle=0
        AND ISNULL((SELECT DepoIsim FROM vw_r_DepoBakiye 
                    WHERE StokID=S.StokID AND DepoID=@DepoID GROUP BY DepoIsim,StokKodu),'a')<>'a'
        AND ISNULL((SELECT ISNULL(SUM(Miktar),0) FROM vw_r_DepoBakiye 
                    WHERE StokID=S.StokID AND DepoID=@DepoID GROUP BY DepoIsim,StokKodu),0)<>0
        AND S.StokID NOT IN (SELECT SS.StokID FROM StokSayim SS WITH(NOLOCK) WHERE SS.DepoID=@DepoID)
        AND (@Grup1 IS NULL OR S.GrupKodu1ID=@Grup1)
        AND (@Grup2 IS NULL OR S.GrupKodu2ID=@Grup2)
        AND (@Grup3 IS NULL OR S.GrupKodu3ID=@Grup3)
        AND (@Grup4 IS NULL OR S.GrupKodu4ID=@Grup4)
        AND (@Grup5 IS NULL OR S.GrupKodu5ID=@Grup5)
        AND (@Grup6 IS NULL OR S.GrupKodu6ID=@Grup6)
) AS T
ORDER BY StokID ;
";
                List<SayilmayanStoklarListesi> stokList = (await context.SayilmayanStoklarListesi.FromSqlRaw(query, parameters).ToListAsync()).Select((SayilmayanStoklarListesi x) => new SayilmayanStoklarListesi
                {
                    StokID = x.StokID,
                    StokIsim = x.StokIsim,
                    OlcuBirimi = x.OlcuBirimi,
                    Bakiye = x.Bakiye,
                    Depo = x.Depo
                }).ToList();
                return new GetSayilmayanStoklarListesiResponseV2
                {
                    SayilmayanStoklarListesi = stokList
                };
            }
            // Built from the dictionary without @DepoID, matching the parameters this query refers
            // to.
            parameters = db.ToSqlParameters();
            string query2 = @"
SELECT *
FROM (
    select S.StokID,StokIsim,S.OlcuBirimi,ISNULL(dbo.StokBakiye(S.StokID),0)  as Bakiye, '' as Depo from Stoklar S(NOLOCK) Where ISNULL(dbo.StokBakiye(S.StokID),0)<>0  and S.Hizmet = 0 and S.StokKilitle = 0 and
                            S.StokID NOT IN (Select SS.StokID From StokSayim SS(NOLOCK) where  SS.Tarih between @Tarih and @Tarih2)
                            and (S.GrupKodu1ID IN (SELECT * from dbo.fnInOperationString(@Grup1)) OR @Grup1 IS NULL)
                            and (S.GrupKodu2ID IN (SELECT * from dbo.fnInOperationString(@Grup2)) OR @Grup2 IS NULL)
                            and (S.GrupKodu3ID IN (SELECT * from dbo.fnInOperationString(@Grup3)) OR @Grup3 IS NULL)
                            and (S.GrupKodu4ID IN (SELECT * from dbo.fnInOperationString(@Grup4)) OR @Grup4 IS NULL)
                            and (S.GrupKodu5ID IN (SELECT * from dbo.fnInOperationString(@Grup5)) OR @Grup5 IS NULL)
                            and (S.GrupKodu6ID IN (SELECT * from dbo.fnInOperationString(@Grup6)) OR @Grup6 IS NULL)
) AS T
ORDER BY StokID ;
";
            List<SayilmayanStoklarListesi> stokList2 = (await context.SayilmayanStoklarListesi.FromSqlRaw(query2, parameters).ToListAsync()).Select((SayilmayanStoklarListesi x) => new SayilmayanStoklarListesi
            {
                StokID = x.StokID,
                StokIsim = x.StokIsim,
                OlcuBirimi = x.OlcuBirimi,
                Bakiye = x.Bakiye,
                Depo = x.Depo
            }).ToList();
            return new GetSayilmayanStoklarListesiResponseV2
            {
                SayilmayanStoklarListesi = stokList2
            };

        }
        catch (Exception)
        {
            // A failure yields a null list, not an empty one.
            return new GetSayilmayanStoklarListesiResponseV2
            {
                SayilmayanStoklarListesi = null
            };
        }
    }

    /// <summary>
    /// Removes the non-deleted 'DT' stock transactions whose GuidID equals Baglanti and returns
    /// them as they were read just before removal.
    /// </summary>
    public async Task<List<StokHareketleri>> DeleteStockTransaction(string Baglanti)
    {
        SqlParameter param = new SqlParameter("@Baglanti", Baglanti);
        // Rows are read first because after the DELETE they can no longer be returned. An empty
        // list means nothing matched and nothing was deleted.
        List<StokHareketleri> result = await context.StokHareketleri.FromSqlRaw("select * From StokHareketleri Where Silindi = 0 and Tip = 'DT' and GuidID = @Baglanti ", param).ToListAsync();
        // The DELETE repeats the SELECT's conditions exactly, so the returned list and the deleted
        // rows match.
        await context.Database.ExecuteSqlRawAsync(" Delete From StokHareketleri Where Silindi = 0 and Tip = 'DT' and GuidID = @Baglanti ", param);

        return result;
    }

    /// <summary>
    /// Returns the quantity balance of one stock in one warehouse, counting movements up to and
    /// including Tarih.
    /// </summary>
    public async Task<List<vw_r_DepoBakiyeSayim>> GetWarehouseBalance(int StokID, int DepoID, DateTime Tarih)
    {
        SqlParameter[] db =
        {
            new SqlParameter("@StokID", StokID),
            new SqlParameter("@DepoID", DepoID),
            new SqlParameter("@Tarih", Tarih)

        };

        // Rows with no DepoID are treated as -1, so passing DepoID -1 selects them. Codes and
        // names are trimmed. StokIsim uses MAX because it is not in the GROUP BY. Rows lacking
        // StokKodu or DepoIsim are excluded. IslemTarihi is compared with the full Tarih,
        // including its time part.
        string sql = @"
SELECT isnull(DepoID,-1) as DepoID,
	                            RTRIM(LTRIM(StokKodu)) as StokKodu
	                            ,max(RTRIM(LTRIM(StokIsim))) as StokIsim
                                ,RTRIM(LTRIM(DepoIsim)) as DepoIsim 
                                ,ISNULL(sum(Miktar),0) as ToplamMiktar
                                FROM vw_r_DepoBakiye where StokKodu IS NOT NULL and StokID=@StokID 
                        and isnull(DepoID,-1)=@DepoID and DepoIsim is not null 
and IslemTarihi <=@Tarih group by DepoIsim,StokKodu,DepoID";
        // The query can return several rows when one warehouse ID appears under more than one
        // DepoIsim or StokKodu.
        return await context.vw_r_DepoBakiye.FromSqlRaw(sql, db).ToListAsync();
    }

    /// <summary>
    /// Returns the cost computed by the dbo.StokMaliyetHesapla database function for the stock and
    /// Tip.
    /// </summary>
    public async Task<decimal> StockCostCalculate(int StokID, string Tip)
    {
        SqlParameter[] db =
        {
            new SqlParameter("@StokID", StokID),
            new SqlParameter("@Tip", Tip)
        };
        // The result column is aliased Value because SqlQueryRaw of a scalar type reads the column
        // named Value.
        string query = @"
       select dbo.StokMaliyetHesapla(@StokID, @Tip) Value";
        // A NULL from the function or a missing row both become 0.
        return (await context.Database.SqlQueryRaw<decimal?>(query, db).ToListAsync()).FirstOrDefault() ?? 0m;
    }
}
