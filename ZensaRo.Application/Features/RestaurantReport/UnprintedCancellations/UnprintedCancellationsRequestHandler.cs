/*
 * Builds the unprinted kitchen cancellation report with one raw SQL query on AppDbContext. The two
 * optional times are first normalized to hh:mm:ss strings. Those times and the two date strings
 * are embedded in the query, and EF Core's FromSqlInterpolated sends them as parameters rather
 * than pasted text. Rows come back through the AdisyonDetay entity set, read first because EF
 * Core cannot compose over the SET DATEFORMAT batch, and are then mapped in memory to
 * UnprintedCancellationsItemDto. There is no try/catch here, so a query or conversion error
 * reaches the caller instead of becoming a Fail response.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Data;

namespace ZensaRo.Application.Features.RestaurantReport.UnprintedCancellations;

public class UnprintedCancellationsRequestHandler(AppDbContext db)
    : IRequestHandler<UnprintedCancellationsRequest, Response<UnprintedCancellationsResponse>>
{
    private readonly AppDbContext _db = db;

    public async Task<Response<UnprintedCancellationsResponse>> Handle(
        UnprintedCancellationsRequest request,
        CancellationToken cancellationToken)
    {
        var startTime = NormalizeTimeString(request.StartTime);
        var endTime = NormalizeTimeString(request.EndTime);

        // SET DATEFORMAT dmy makes SQL Server read the date strings as day-month-year, so
        // 03.04.2024 is 3 April. BETWEEN includes both end dates. A null time parameter makes its
        // IS NULL test true, which turns that time bound off.
        var data = (await _db.AdisyonDetay
            .FromSqlInterpolated($@"
SET DATEFORMAT dmy;

SELECT
    M.MasaAdi AS TableName,
    A.AdisyonNo AS AdisyonNo,
    STRKOD AS StockCode,
    STRADI AS StockName,
    PrintedCancelQuantity,
    Quantity,
    Price,
    (PrintedCancelQuantity * Price) AS Amount,
    EditDate,
    CancelReason,
    EditedByUser
FROM Adisyon AS S
LEFT JOIN AdisyonDetay AS A
    ON A.AdisyonID = S.AdisyonID
    AND A.SubeOzelMenuGoster = 0
LEFT JOIN Masalar AS M
    ON M.MasaId = S.CikanMasaId
OUTER APPLY (
    SELECT TOP 1 R2.Aciklama
    FROM FiloActions AS R
    INNER JOIN FiloTanimlama AS R2
        ON R.ReasonCode = R2.ID
    WHERE R.Action = 2
      AND A.StrId = R.StockId
      AND A.KayitZamani = R.ActionTime   
) AS R
WHERE A.AdisyonDetayID = 0
  AND A.AdisyonIptalOldumu = 0
  AND A.MutfakZiliCaldiMi = 1
  AND A.AdisyonID != 0
  AND A.PrintedCancelOrderCauserId IS NULL
  AND CONVERT(date, S.OpenDateTime2, 105) BETWEEN {request.StartDate} AND {request.EndDate}
  AND ({startTime} IS NULL OR CONVERT(time, S.OpenDateTime2, 108) >= {startTime})
  AND ({endTime} IS NULL OR CONVERT(time, S.OpenDateTime2, 108) <= {endTime});
").ToListAsync(cancellationToken))
            .Select(x => new UnprintedCancellationsItemDto
            {
                TableName = x.TableName,
                AdisyonNo = x.AdisyonNo,
                StockCode = x.StockCode,
                StockName = x.StockName,
                PrintedCancelQuantity = (decimal?)x.PrintedCancelQuantity,
                Quantity = (decimal?)x.Quantity,
                Price = (decimal?)x.Price,
                Amount = (decimal?)x.Amount,
                EditDate = x.EditDate,
                CancelReason = x.CancelReason,
                EditedByUser = x.EditedByUser
            })
            .ToList();

        // The handler returns success even when the query yields no rows, with an empty Data list.
        return Response<UnprintedCancellationsResponse>.SuccessResult(new UnprintedCancellationsResponse
        {
            Data = data
        });
    }

    // Sadece saat bekliyorsanız: 08:00, 8:00, 08:00:00 hepsini kabul eder, normalize eder
    private static string? NormalizeTimeString(string? time)
    {
        // Blank or missing input returns null, which the query treats as no bound.
        if (string.IsNullOrWhiteSpace(time)) return null;

        // For example, " 8:30 " is trimmed, parsed below and returned as 08:30:00.
        time = time.Trim();
        if (int.TryParse(time, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out _)) time += ":00";

        // TimeSpan kabul eder: "08:00", "08:00:00", "8:30" vb.
        if (TimeSpan.TryParse(time, out var ts))
            return ts.ToString(@"hh\:mm\:ss");

        // Formatlanamazsa invalid döner
        return string.Empty;
    }

    // Dışarıdan gelen date formatları
    private static readonly string[] DateFormats =
    {
        "dd.MM.yyyy",
        "d.M.yyyy",
        "dd.MM.yy",
        "d.M.yy",
        "yyyy-MM-dd",
        "dd/MM/yyyy"
    };
}
