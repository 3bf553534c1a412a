/*
 * Lists undeleted sales invoices with a positive AltIskonto whose KayitTarihi falls between two
 * bounds, together with the sum of those discounts. Dates and times are parsed the same way as in
 * the discounts total handler. One filtered query then runs twice, once as a sum and once
 * projected into DiscountListItemDto rows, so the total and the rows share the same filter.
 */
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Globalization;
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.DiscountList;

public class DiscountListRequestHandler : IRequestHandler<DiscountListRequest, Response<DiscountListResponse>>
{
    private readonly AppDbContext _db;

    public DiscountListRequestHandler(AppDbContext db)
    {
        _db = db;
    }

    public async Task<Response<DiscountListResponse>> Handle(
        DiscountListRequest request,
        CancellationToken cancellationToken)
    {
        // Lowercase z becomes a colon, and a null date becomes empty and fails parsing instead of
        // throwing.
        var startRaw = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
        var endRaw = request.EndDate?.Replace("z", ":")?.Trim() ?? "";

        if (!DateTime.TryParseExact(startRaw, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDate) ||
            !DateTime.TryParseExact(endRaw, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDate))
        {
            return Response<DiscountListResponse>.Fail(["Invalid date format. Example: 10.01.2025 or 2025-01-10"]);
        }

        // A blank or unparsable start time leaves the start at midnight, and a blank or unparsable
        // end time moves the end to the next midnight. Example: EndDate 11.01.2025
        // with EndTime 05:00 gives 2025-01-11 05:00, which includes the early hours after 10
        // January.
        if (!string.IsNullOrWhiteSpace(request.StartTime) &&
            TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), CultureInfo.InvariantCulture, out var startTime))
        {
            startDate = startDate.Date.Add(startTime);
        }

        if (!string.IsNullOrWhiteSpace(request.EndTime) &&
            TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), CultureInfo.InvariantCulture, out var endTime))
        {
            endDate = endDate.Date.Add(endTime);
        }
        else
        {
            endDate = endDate.Date.AddDays(1);
        }

        // Keeps only undeleted FaturaTuru SF rows whose discount is above zero, with null read as
        // zero; the start bound is inclusive and the end bound exclusive.
        var query = _db.Fatura
            .Where(c =>
                (c.Silindi == 0 || c.Silindi == null) &&
                c.KayitTarihi != null &&
                c.KayitTarihi.Value >= startDate &&
                c.KayitTarihi.Value < endDate &&
                c.FaturaTuru == "SF" &&
                (c.AltIskonto ?? 0) > 0);

        // The sum and the list are two separate database round trips over the same predicate.
        var total = await query.SumAsync(c => c.AltIskonto ?? 0, cancellationToken);

        // Each row copies the date, number, first description and discount; CaseName and
        // MovementType are always empty strings.
        var items = await query
            .Select(c => new DiscountListItemDto
            {
                CaseName = string.Empty,
                MovementType = string.Empty,
                TransactionDate = c.KayitTarihi,
                DocumentNo = c.FaturaNo,
                Description = c.Aciklama1,
                Amount = c.AltIskonto
            })
            .ToListAsync(cancellationToken);

        return Response<DiscountListResponse>.SuccessResult(
            new DiscountListResponse { Total = total, Data = items });
    }

    private static readonly string[] DateFormats =
    {
        "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy"
    };
}
