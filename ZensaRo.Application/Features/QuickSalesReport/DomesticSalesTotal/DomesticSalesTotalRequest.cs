/*
 * Yurtiçi satış toplamı request: two dates with optional start and end times, parsed by the handler.
 */
namespace ZensaRo.Application.Features.QuickSalesReport.DomesticSalesTotal;

public class DomesticSalesTotalRequest : IRequest<Response<DomesticSalesTotalResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}
