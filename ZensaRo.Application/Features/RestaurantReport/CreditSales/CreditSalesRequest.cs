/*
 * Input for the credit sales report. The dates are text in the handler's accepted formats, and the
 * optional times narrow each bound.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.CreditSales
{
    public class CreditSalesRequest : IRequest<Response<CreditSalesResponse>>
    {
        public string StartDate { get; set; } = string.Empty;
        public string EndDate { get; set; } = string.Empty;
        public string? StartTime { get; set; }
        public string? EndTime { get; set; }
    }
}
