/*
 * Ön muhasebe yönetici ekranı özeti: the same eight totals (p_ToplamTutarlar), collection detail
 * (p_TahsilatToplamlariDetay) and daily sales as the quick sales manager summary, so the request is
 * handed on to it through MediatR.
 */
using Q = ZensaRo.Application.Features.QuickSalesReport.ManagerScreenSummary;

namespace ZensaRo.Application.Features.PreAccounting.ManagerScreenSummary;

public class ManagerScreenSummaryRequest : IRequest<Response<Q.ManagerScreenSummaryResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}

public class ManagerScreenSummaryRequestHandler(ISender sender) : IRequestHandler<ManagerScreenSummaryRequest, Response<Q.ManagerScreenSummaryResponse>>
{
    public Task<Response<Q.ManagerScreenSummaryResponse>> Handle(ManagerScreenSummaryRequest r, CancellationToken cancellationToken)
        => sender.Send(new Q.ManagerScreenSummaryRequest { StartDate = r.StartDate, EndDate = r.EndDate, StartTime = r.StartTime, EndTime = r.EndTime }, cancellationToken);
}
