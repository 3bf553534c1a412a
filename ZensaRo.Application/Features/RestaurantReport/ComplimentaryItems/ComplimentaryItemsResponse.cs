/*
 * Shapes the complimentary-items report as JSON: a "data" array of per-item rows whose keys come
 * from the JsonProperty attributes. Renaming a C# property leaves the output unchanged, but
 * editing an attribute changes the JSON contract. Every row field is nullable.
 */
using Newtonsoft.Json;

namespace ZensaRo.Application.Features.RestaurantReport.ComplimentaryItems;

public class ComplimentaryItemsResponse
{
    /// <summary>
    /// Starts as an empty list, so a report with no rows serialises as an empty array rather than
    /// null.
    /// </summary>
    [JsonProperty("data")]
    public List<ComplimentaryItemsItemDto> Data { get; set; } = new();

    [JsonProperty("toplam")]
    public decimal Total { get; set; }
}

public class ComplimentaryItemsItemDto
{
    [JsonProperty("cari_isim")]
    public string? CustomerName { get; set; }

    [JsonProperty("cari_id")]
    public int? CariId { get; set; }

    [JsonProperty("fatura_no")]
    public int? InvoiceId { get; set; }

    [JsonProperty("stok_ismi")]
    public string? StockName { get; set; }

    [JsonProperty("miktar")]
    public decimal? Quantity { get; set; }

    [JsonProperty("fiyat")]
    public decimal? Price { get; set; }

    [JsonProperty("tutar")]
    public decimal? Amount { get; set; }

    [JsonProperty("ikram_nedeni")]
    public string? ComplimentaryReason { get; set; }

    [JsonProperty("ikram_eden")]
    public string? ComplimentaryBy { get; set; }

    [JsonProperty("ikram_tarihi")]
    public DateTime? ComplimentaryDate { get; set; }

    [JsonProperty("kayit_yapan")]
    public string? RecordedBy { get; set; }

    [JsonProperty("kayit_tarihi")]
    public DateTime? RecordDate { get; set; }
}
