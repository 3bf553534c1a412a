/*
 * Defines the JSON contract for previewing one pending invoice. The request identifies the invoice
 * by fatura_id and carries optional gib_seri, counter_type and counter_year values. The response
 * returns identifiers, status fields and the invoice's UBL XML in two string fields.
 */
using System.Text.Json.Serialization;
using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

/// <summary>
/// Beklemedeki fatura onizleme (GIB XML) isteği
/// </summary>
public class PreviewPendingInvoiceRequest : IRequest<Response<PreviewPendingInvoiceResponse>>
{
    /// <summary>
    /// Beklemedeki fatura ID'si
    /// </summary>
    [JsonPropertyName("fatura_id")]
    public required int FaturaId { get; set; }

    /// <summary>
    /// GIB seri
    /// </summary>
    [JsonPropertyName("gib_seri")]
    public string? GibSeri { get; set; }

    /// <summary>
    /// Kept as nullable free text, so any value passes through without parsing.
    /// </summary>
    [JsonPropertyName("counter_type")]
    public string? CounterType { get; set; }

    /// <summary>
    /// Kept as a string rather than a number, so the value is not checked here.
    /// </summary>
    [JsonPropertyName("counter_year")]
    public string? CounterYear { get; set; }
}

/// <summary>
/// Every string property starts as empty except GibBelgeTipi, so only that one can serialize as
/// null.
/// </summary>
public class PreviewPendingInvoiceResponse
{
    [JsonPropertyName("fatura_id")]
    public int FaturaId { get; set; }

    [JsonPropertyName("fatura_no")]
    public string FaturaNo { get; set; } = string.Empty;

    [JsonPropertyName("invoice_id")]
    public string InvoiceId { get; set; } = string.Empty;

    [JsonPropertyName("invoice_uuid")]
    public string InvoiceUuid { get; set; } = string.Empty;

    [JsonPropertyName("gib_belge_tipi")]
    public string? GibBelgeTipi { get; set; }

    [JsonPropertyName("gib_gonderim_durumu")]
    public bool GibGonderimDurumu { get; set; }

    [JsonPropertyName("ubl_xml")]
    public string UblXml { get; set; } = string.Empty;

    [JsonPropertyName("ubl_xml_base64")]
    public string UblXmlBase64 { get; set; } = string.Empty;

    [JsonPropertyName("durum")]
    public string Durum { get; set; } = string.Empty;
}
