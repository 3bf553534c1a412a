using System.Text.Json.Serialization;
using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

/// <summary>
/// Beklemedeki fatura kalemlerini getir isteği
/// </summary>
public class GetPendingInvoiceLinesRequest : IRequest<Response<List<Dictionary<string, object>>>>
{
    /// <summary>
    /// Fatura ID parametresi
    /// </summary>
    [JsonPropertyName("fatura_id")]
    public required int FaturaId { get; set; }
}
