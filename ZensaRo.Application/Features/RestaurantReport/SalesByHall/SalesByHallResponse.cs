/*
 * Result of the hall report: one row per group code with its summed invoice grand totals, ordered
 * by group code.
 */
namespace ZensaRo.Application.Features.RestaurantReport.SalesByHall;

/// <summary>
/// Salona göre satış listesi (Fatura x Masalar x Grup kodları)
/// </summary>
public class SalesByHallResponse
{
    /// <summary>
    /// Empty rather than null when no invoice matches.
    /// </summary>
    public List<SalesByHallItemDto> Data { get; set; } = new();
}

/// <summary>
/// Grup kodu ve toplam
/// </summary>
public class SalesByHallItemDto
{
    /// <summary>
    /// Grup kodu (GrupKodlari.GrupKod)
    /// </summary>
    public string? GroupCode { get; set; }

    /// <summary>
    /// Toplam (Fatura.GenelToplam toplamı)
    /// </summary>
    public decimal? Total { get; set; }
}
