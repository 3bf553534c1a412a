/*
 * MediatR request for one day's hourly sales, answered with a wrapped HourlySalesAnalysisResponse;
 * Date starts as empty text.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.QuickSalesReport.HourlySalesAnalysis
{
    public class HourlySalesAnalysisRequest : IRequest<Response<HourlySalesAnalysisResponse>>
    {
        /// <summary>KOYU/#D Saatlik Ciro Analizi: KayitTarihi günü. Format: dd.MM.yyyy (örn. 15.10.2025)</summary>
        public string Date { get; set; } = string.Empty;
    }
}
