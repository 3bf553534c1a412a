/*
 * Ciro özeti: the general total (Ciro, DayEndGeneralTotal), the domestic sales total
 * (DomesticSalesTotalList) and the restaurant sales total (RestaurantSalesTotalList) of one range,
 * read through MediatR one after another; the first failure is returned as it is.
 */
using ZensaRo.Application.Features.RestaurantReport.DayEndGeneralTotal;
using ZensaRo.Application.Features.RestaurantReport.DomesticSalesTotalList;
using ZensaRo.Application.Features.RestaurantReport.RestaurantSalesTotalList;

namespace ZensaRo.Application.Features.RestaurantReport.TurnoverSummary;

/// <summary>
/// Each value is the Total of one sub-report, copied as is; nothing is added or subtracted here.
/// </summary>
public class TurnoverSummaryResponse
{
    public decimal Turnover { get; set; }
    public decimal DomesticSales { get; set; }
    public decimal RestaurantSales { get; set; }
}

/// <summary>
/// Reads no data itself; all three figures come through ISender.
/// </summary>
public class TurnoverSummaryRequestHandler(ISender sender) : IRequestHandler<TurnoverSummaryRequest, Response<TurnoverSummaryResponse>>
{
    public async Task<Response<TurnoverSummaryResponse>> Handle(TurnoverSummaryRequest r, CancellationToken cancellationToken)
    {
        // The requests are sent one at a time in this order, and each failure returns at once.
        // Example: if DomesticSalesTotalList fails, RestaurantSalesTotalList is never sent.
        var turnover = await sender.Send(new DayEndGeneralTotalRequest { StartDate = r.StartDate, EndDate = r.EndDate, StartTime = r.StartTime, EndTime = r.EndTime }, cancellationToken);
        // Null errors become an empty list, so the Fail carries no messages.
        if (!turnover.Success) return Response<TurnoverSummaryResponse>.Fail(turnover.Errors ?? new());
        var domestic = await sender.Send(new DomesticSalesTotalListRequest { StartDate = r.StartDate, EndDate = r.EndDate, StartTime = r.StartTime, EndTime = r.EndTime }, cancellationToken);
        if (!domestic.Success) return Response<TurnoverSummaryResponse>.Fail(domestic.Errors ?? new());
        var restaurant = await sender.Send(new RestaurantSalesTotalListRequest { StartDate = r.StartDate, EndDate = r.EndDate, StartTime = r.StartTime, EndTime = r.EndTime }, cancellationToken);
        if (!restaurant.Success) return Response<TurnoverSummaryResponse>.Fail(restaurant.Errors ?? new());
        // A successful sub-report with null Data counts as 0 in its field.
        return Response<TurnoverSummaryResponse>.SuccessResult(new TurnoverSummaryResponse
        {
            Turnover = turnover.Data?.Total ?? 0m,
            DomesticSales = domestic.Data?.Total ?? 0m,
            RestaurantSales = restaurant.Data?.Total ?? 0m
        });
    }
}
