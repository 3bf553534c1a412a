/*
 * Carries the date range and optional time window for the single-total report; the dates stay
 * strings until the handler parses them against its fixed formats.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.DomesticSalesInvoiceTotal
{
    public class DomesticSalesInvoiceTotalRequest : IRequest<Response<DomesticSalesInvoiceTotalResponse>>
    {
        public string StartDate { get; set; } = string.Empty; // e.g. "10.01.2025" or "2025-01-10"
        public string EndDate { get; set; } = string.Empty;   // e.g. "15.01.2025" or "2025-01-15"
        public string? StartTime { get; set; } // opsiyonel: örn "08:00", "00:00:00"
        public string? EndTime { get; set; }   // opsiyonel: örn "18:00", "18:00:00"
    }
}
