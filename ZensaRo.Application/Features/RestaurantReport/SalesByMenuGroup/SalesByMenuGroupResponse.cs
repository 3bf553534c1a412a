/*
 * Rows returned by the menu-group query, one per menu group name, ordered by that name; Data
 * starts empty and stays empty when nothing matches.
 */
namespace ZensaRo.Application.Features.RestaurantReport.SalesByMenuGroup;

public class SalesByMenuGroupResponse
{
    public List<SalesByMenuGroupItemDto> Data { get; set; } = new();
}

/// <summary>
/// Grup kodu, miktar, fiyat, tutar.
/// </summary>
public class SalesByMenuGroupItemDto
{
    /// <summary>
    /// Grup kodu
    /// </summary>
    public string? GroupCode { get; set; }

    /// <summary>
    /// Miktar
    /// </summary>
    public decimal? Quantity { get; set; }

    /// <summary>
    /// Fiyat
    /// </summary>
    public decimal? Price { get; set; }

    /// <summary>
    /// Tutar
    /// </summary>
    public decimal? Amount { get; set; }
}
