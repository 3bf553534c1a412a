/*
 * Rest of the complimentary-items totals handler: CalculateAmounts parses the range (dates in
 * DateFormats, times through NormalizeTimeString; the end defaults to the end of its day) and sums
 * quantity and quantity times price of the check lines given away (RestaurantAdisyonKalem, Indirim
 * 100, as the check list's IkramIndirim); the price is their average, amount over quantity. An
 * unparsable date gives null, no query.
 */
using System.Globalization;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.RestaurantReport.ComplimentaryItemsTotal;

public partial class ComplimentaryItemsTotalRequestHandler
{
    private async Task<(decimal Miktar, decimal Fiyat, decimal Tutar)?> CalculateAmounts(ComplimentaryItemsTotalRequest request)
    {
        if (!DateTime.TryParseExact(request.StartDate?.Replace("z", ":").Trim() ?? "", DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var start)
            || !DateTime.TryParseExact(request.EndDate?.Replace("z", ":").Trim() ?? "", DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var end))
            return null;
        var startTime = NormalizeTimeString(request.StartTime ?? "");
        var endTime = NormalizeTimeString(request.EndTime ?? "");
        start = start.Date.Add(string.IsNullOrEmpty(startTime) ? TimeSpan.Zero : TimeSpan.Parse(startTime, CultureInfo.InvariantCulture));
        end = end.Date.Add(string.IsNullOrEmpty(endTime) ? new TimeSpan(23, 59, 59) : TimeSpan.Parse(endTime, CultureInfo.InvariantCulture));
        var totals = await _db.RestaurantAdisyonKalem
            .Where(k => k.Silindi != true && k.Indirim == 100 && k.KayitTarihi >= start && k.KayitTarihi <= end)
            .GroupBy(k => 1)
            .Select(g => new
            {
                Miktar = g.Sum(k => k.Miktar ?? 0),
                Tutar = g.Sum(k => (k.Miktar ?? 0) * (k.Fiyat ?? 0))
            })
            .FirstOrDefaultAsync();
        return totals is null ? (0m, 0m, 0m) : (totals.Miktar, totals.Miktar == 0 ? 0m : totals.Tutar / totals.Miktar, totals.Tutar);
    }
}
