/*
 * Builds the hourly sales grid for one day. The date string is parsed, then paid and uncancelled
 * tickets for that day that have payment rows are grouped by the hour of AVTarih and
 * summed. Groups come back in ascending hour order. Only hours that have sales appear, and no zero
 * rows are added for the other hours.
 */
using System.Globalization;
using MediatR;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.RestaurantReport.HourlySalesAnalysis;

/// <summary>
/// GetHourlySalesAnalysis
/// - Grid: Hour, Total
/// </summary>
public class HourlySalesAnalysisRequestHandler : IRequestHandler<HourlySalesAnalysisRequest, Response<HourlySalesAnalysisResponse>>
{
    private readonly AppDbContext _db;

    public HourlySalesAnalysisRequestHandler(AppDbContext db)
    {
        _db = db;
    }

    public async Task<Response<HourlySalesAnalysisResponse>> Handle(HourlySalesAnalysisRequest request, CancellationToken cancellationToken)
    {
        // A null Date becomes empty and gets the required message. A lowercase z becomes a colon
        // before trimming.
        var dateStr = request.Date?.Replace("z", ":")?.Trim() ?? "";
        if (string.IsNullOrWhiteSpace(dateStr))
        {
            return Response<HourlySalesAnalysisResponse>.Fail("Date is required (e.g. 15.01.2025).");
        }
        // The string must match one of DateFormats exactly, so a value that also carries a time
        // part fails.
        if (!DateTime.TryParseExact(dateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
        {
            return Response<HourlySalesAnalysisResponse>.Fail("Invalid date format. Example: 15.01.2025");
        }

        // A ticket counts once however many payment rows it has, and a ticket with no payment
        // rows is left out.
        var grouped = await _db.Adisyonlar
            .Where(adisyon => _db.AdisyonOdemeleri.Any(odeme => odeme.AdisyonID == adisyon.ID))
            .Select(adisyon => new { adisyon })
            .Where(g => g.adisyon.AVTarih != null
                     && g.adisyon.AVTarih.Value.Date == date.Date
                     && g.adisyon.Odendi == true
                     && (g.adisyon.AVIptal == null || g.adisyon.AVIptal == false))
            .GroupBy(g => g.adisyon.AVTarih!.Value.Hour)
            .Select(g => new HourlySalesAnalysisItemDto
            {
                Hour = g.Key,
                Total = g.Sum(c => c.adisyon.Toplam ?? 0)
            })
            .OrderBy(c => c.Hour)
            .ToListAsync(cancellationToken);

        return Response<HourlySalesAnalysisResponse>.SuccessResult(new HourlySalesAnalysisResponse
        {
            Data = grouped
        });
    }

    private static readonly string[] DateFormats = new[]
    {
        "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy",
        "yyyy-MM-dd", "dd/MM/yyyy"
    };
}
