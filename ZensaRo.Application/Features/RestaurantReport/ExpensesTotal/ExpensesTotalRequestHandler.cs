/*
 * Parses the request's date and optional time texts into a range, then sums cash-register
 * movements inside it, skipping deleted movements, deleted registers and movements of type 'G'. An
 * unparsable date returns a failed response; otherwise the sum is returned in a success response.
 */
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Case;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.ExpensesTotal;

public class ExpensesTotalRequestHandler(AppDbContext db)
  : IRequestHandler<ExpensesTotalRequest, Response<ExpensesTotalResponse>>
{
  private static readonly string[] DateFormats =
    ["dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy"];

  public async Task<Response<ExpensesTotalResponse>> Handle(
    ExpensesTotalRequest request,
    CancellationToken cancellationToken)
  {
    // Each lowercase 'z' is replaced with ':' before parsing, and a null date becomes an empty
    // string, which fails the parse below.
    var start = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
    var end = request.EndDate?.Replace("z", ":")?.Trim() ?? "";

    if (!DateTime.TryParseExact(start, DateFormats,
          System.Globalization.CultureInfo.InvariantCulture,
          System.Globalization.DateTimeStyles.None, out var startDate) ||
        !DateTime.TryParseExact(end, DateFormats,
          System.Globalization.CultureInfo.InvariantCulture,
          System.Globalization.DateTimeStyles.None, out var endDate))
    {
      return Response<ExpensesTotalResponse>.Fail(["Invalid date format. Example: 10.01.2025 or 2025-01-10"]);
    }

    // A blank or unparsable start time leaves the start at midnight, and a blank or unparsable
    // end time moves the end to the last tick of its day; for example, "10.01.2025" with "18:30"
    // gives 2025-01-10 18:30.
    if (!string.IsNullOrWhiteSpace(request.StartTime) &&
        TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), System.Globalization.CultureInfo.InvariantCulture, out var startTs))
    {
      startDate = startDate.Date.Add(startTs);
    }

    if (!string.IsNullOrWhiteSpace(request.EndTime) &&
        TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), System.Globalization.CultureInfo.InvariantCulture, out var endTs))
    {
      endDate = endDate.Date.Add(endTs);
    }
    else
    {
      endDate = endDate.Date.AddDays(1).AddTicks(-1);
    }

    // Groups the joined rows by register code and name, and the sums of all groups are added
    // together, giving 0 when no rows match.
    var balance = (await db.KasaHareketleri
      .Join(db.Kasalar, c => c.KasaID, z => z.KasaID, (c, z) => new { c, z })
      .Where(h => h.c.Silindi != true && h.z.Silindi != true &&
                  h.c.IslemTarihi >= startDate && h.c.IslemTarihi <= endDate)
      .GroupBy(s => new { s.z.KasaKod, s.z.KasaIsim }, s => s.c)
      .Select(s => s.Where(t => t.HareketTipi != 'G').Sum(t => t.Tutar ?? 0m))
      .ToListAsync(cancellationToken)).Sum();

    return Response<ExpensesTotalResponse>.SuccessResult(new ExpensesTotalResponse { Balance = balance });
  }
}
