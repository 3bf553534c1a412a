/*
 * Answers a complimentary-items totals request. Handle awaits CalculateAmounts with the whole
 * request and copies the three returned decimals into a success response, or answers Fail when a
 * date does not parse (as ComplimentaryItems does).
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.RestaurantReport.ComplimentaryItemsTotal;

public partial class ComplimentaryItemsTotalRequestHandler : IRequestHandler<ComplimentaryItemsTotalRequest, Response<ComplimentaryItemsTotalResponse>>
{
    static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };

    private AppDbContext _db;
    public ComplimentaryItemsTotalRequestHandler(AppDbContext db)
    {
        _db = db;
    }

    public async Task<Response<ComplimentaryItemsTotalResponse>> Handle(ComplimentaryItemsTotalRequest request, CancellationToken cancellationToken)
    {

        // The tuple is deconstructed by position as miktar, fiyat, tutar, so this order must match
        // what CalculateAmounts returns.
        var amounts = await CalculateAmounts(request);
        if (amounts is null)
            return Response<ComplimentaryItemsTotalResponse>.Fail("Invalid date format. Example: 10.01.2025 or 2025-01-10");
        var (amountMiktar, amountFiyat, amountTutar) = amounts.Value;

        return Response<ComplimentaryItemsTotalResponse>.SuccessResult(new ComplimentaryItemsTotalResponse { 
            Fiyat = amountFiyat,
            Miktar = amountMiktar,
            Tutar = amountTutar,
        });
    }

    /// <summary>
    /// Has three outcomes: null for blank input, canonical hh:mm:ss for parsable text ("8:5"
    /// becomes "08:05:00"), and an empty string for unparsable text. This lets a caller tell an
    /// absent time from an invalid one.
    /// </summary>
    private static string? NormalizeTimeString(string time)
    {
        if (string.IsNullOrWhiteSpace(time)) return null;
        time = time.Trim();
        if (int.TryParse(time, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out _)) time += ":00";
       
        if (TimeSpan.TryParse(time, out var ts))
            return ts.ToString("hh\\:mm\\:ss");
        return string.Empty;
    }
}
