using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetServiceCardList;

/// <summary>
/// Hizmet kartı listesi yanıtı
/// </summary>
public class GetServiceCardListResponse
{
    /// <summary>
    /// Hizmet kartı veri listesi
    /// </summary>
    public List<ServiceCardDto> Data { get; set; }

    /// <summary>
    /// Toplam sayfa sayısı
    /// </summary>
    public int TotalPages { get; set; }

    /// <summary>
    /// Toplam kayıt sayısı
    /// </summary>
    public int TotalCount { get; set; }

    /// <summary>
    /// Mevcut sayfa numarası
    /// </summary>
    public int PageNumber { get; set; }

    /// <summary>
    /// Sayfa boyutu
    /// </summary>
    public int PageSize { get; set; }
}
