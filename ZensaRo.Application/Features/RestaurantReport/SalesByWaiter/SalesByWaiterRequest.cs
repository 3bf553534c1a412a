/*
 * Garsona göre satışlar request: dates with optional times, parsed by the handler.
 */
namespace ZensaRo.Application.Features.RestaurantReport.SalesByWaiter;

public class SalesByWaiterRequest : IRequest<Response<SalesByWaiterResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}
