/*
 * Holds the income movement list result. Total is the summed amount and Data holds one row per
 * matching movement; Data starts empty rather than null.
 */
namespace ZensaRo.Application.Features.RestaurantReport.IncomeEftTransferList;

/// <summary>
/// Income EFT/Havale listesi response
/// Total = Tutar toplamı
/// </summary>
public class IncomeEftTransferListResponse
{
    /// <summary>Footer/özet toplam (Tutar toplamı)</summary>
    public decimal? Total { get; set; }
    /// <summary>Fiş listesi</summary>
    public List<IncomeEftTransferListItemDto> Data { get; set; } = new();
}

/// <summary>
/// Detay fiş: Kasa, İşlem tipi, Tarih, Belge No, Açıklama, Tutar
/// </summary>
public class IncomeEftTransferListItemDto
{
    /// <summary>
    /// The handler always sets this to an empty string.
    /// </summary>
    public string? CaseName { get; set; }
    public string? MovementType { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string? DocumentNo { get; set; }
    public string? Description { get; set; }
    /// <summary>
    /// This is null when the stored amount is null, and such rows add zero to Total.
    /// </summary>
    public decimal? Amount { get; set; }
}
