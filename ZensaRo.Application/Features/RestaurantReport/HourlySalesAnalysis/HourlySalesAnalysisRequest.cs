using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.RestaurantReport.HourlySalesAnalysis;

/// <summary>
/// Saatlik satış analizi isteği
/// </summary>
public class HourlySalesAnalysisRequest : IRequest<Response<HourlySalesAnalysisResponse>>
{
    /// <summary>Gün (örn: 15.01.2025)</summary>
    public string Date { get; set; } = string.Empty;
}
