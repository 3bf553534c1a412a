using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetStockCensus;

/// <summary>
/// Stok Sayım yanıtı
/// </summary>
public class GetStockCensusResponse
{
    /// <summary>
    /// Stok Sayım veri listesi
    /// </summary>
    public List<StockCountingDto> Data { get; set; }
}
