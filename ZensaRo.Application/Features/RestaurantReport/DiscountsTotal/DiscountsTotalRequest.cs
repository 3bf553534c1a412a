/*
 * Carries a date range and an optional time window for a discounts total, answered with a Response
 * that wraps DiscountsTotalResponse.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.DiscountsTotal
{
    public class DiscountsTotalRequest : IRequest<Response<DiscountsTotalResponse>>
    {
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public string StartDate { get; set; } = string.Empty; // e.g. "10.01.2025" or "2025-01-10"
        public string EndDate { get; set; } = string.Empty;   // e.g. "15.01.2025" or "2025-01-15"
        public string? StartTime { get; set; } // opsiyonel: örn "08:00", "00:00:00"
        public string? EndTime { get; set; }   // opsiyonel: örn "18:00", "18:00:00"
    }
}
