/*
 * Defines the JSON contract for listing pending invoices. The request holds optional filters, each
 * under a snake_case property name. The response returns the result rows along with the filter
 * values the handler actually applied.
 */
using System.Text.Json.Serialization;
using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

/// <summary>
/// Bekleyen faturaları listele isteği
/// </summary>
public class ListPendingInvoicesRequest : IRequest<Response<ListPendingInvoicesResponse>>
{
    /// <summary>
    /// If the client omits this property, it defaults to "SF". If the client sends null explicitly,
    /// the handler still falls back to "SF".
    /// </summary>
    [JsonPropertyName("tip")]
    public string Tip { get; set; } = "SF";

    [JsonPropertyName("vkn")]
    public string? Vkn { get; set; }

    [JsonPropertyName("fatura_no")]
    public string? FaturaNo { get; set; }

    [JsonPropertyName("baslangic_tarihi")]
    public DateTime? BaslangicTarihi { get; set; }

    [JsonPropertyName("bitis_tarihi")]
    public DateTime? BitisTarihi { get; set; }

    [JsonPropertyName("fatura_turu")]
    public string? FaturaTuru { get; set; }

    [JsonPropertyName("fat_grup_kodu1_id")]
    public int? FatGrupKodu1Id { get; set; }

    [JsonPropertyName("fat_grup_kodu2_id")]
    public int? FatGrupKodu2Id { get; set; }

    /// <summary>
    /// Null and false are treated the same. The flag only affects the query when it is true.
    /// </summary>
    [JsonPropertyName("e_adisyon")]
    public bool? EAdisyon { get; set; }
}

/// <summary>
/// Items and Filters start as empty collections, so a serialized response never contains null for
/// either one.
/// </summary>
public class ListPendingInvoicesResponse
{
    [JsonPropertyName("items")]
    public List<Dictionary<string, object>> Items { get; set; } = new();

    [JsonPropertyName("filters")]
    public Dictionary<string, object> Filters { get; set; } = new();
}
