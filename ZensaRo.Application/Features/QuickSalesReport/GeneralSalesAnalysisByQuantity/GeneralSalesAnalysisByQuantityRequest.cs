/*
 * MediatR request for a sales-by-quantity report over a date range given as text, with optional
 * start and end times also held as text.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.QuickSalesReport.GeneralSalesAnalysisByQuantity
{
    public class GeneralSalesAnalysisByQuantityRequest : IRequest<Response<GeneralSalesAnalysisByQuantityResponse>>
    {
        /// <summary>Format: dd.MM.yyyy</summary>
        public string StartDate { get; set; } = string.Empty;
        /// <summary>Format: dd.MM.yyyy</summary>
        public string EndDate { get; set; } = string.Empty;
        public string? StartTime { get; set; }
        public string? EndTime { get; set; }
    }
}
