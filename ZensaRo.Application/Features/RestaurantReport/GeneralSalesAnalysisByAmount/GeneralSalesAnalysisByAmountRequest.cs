/*
 * MediatR request for sales analysis by amount, answered with a Response wrapping
 * GeneralSalesAnalysisByAmountResponse; the dates default to empty strings, while the optional
 * times stay null unless given.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.GeneralSalesAnalysisByAmount
{
    /// <summary>
    /// Genel Satış Analizi / Tutar isteği
    /// </summary>
    public class GeneralSalesAnalysisByAmountRequest : IRequest<Response<GeneralSalesAnalysisByAmountResponse>>
    {
        public string StartDate { get; set; } = string.Empty;
        public string? StartTime { get; set; }
        public string EndDate { get; set; } = string.Empty;
        public string? EndTime { get; set; }
    }
}
