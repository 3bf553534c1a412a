/*
 * Filter and paging input for the bulk delivery invoicing list. The handler copies every filter
 * field unchanged into the repository filter. Empty strings, null or empty lists, and null dates
 * therefore mean whatever the repository makes of them.
 */
using System;
using System.Collections.Generic;
using ZensaRo.Application.Enums;
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Invoice.BulkDeliveryInvoicingList;

public class GetBulkDeliveryInvoicingListRequest : IRequest<Response<GetBulkDeliveryInvoicingListResponse>>
{
    /// <summary>
    /// The date bounds are optional and independent; nothing here checks that a From date precedes
    /// its To date.
    /// </summary>
    [SwaggerSchema("Tarih1", Nullable = true)]
    public DateTime? InvoiceDateFrom { get; set; }
    [SwaggerSchema("Tarih2", Nullable = true)]
    public DateTime? InvoiceDateTo { get; set; }
    [SwaggerSchema("KayitTarihi1", Nullable = true)]
    public DateTime? RegisterDateFrom { get; set; }
    [SwaggerSchema("Kayıt Bitiş Tarihi", Nullable = true)]
    public DateTime? RegisterDateTo { get; set; }
    [SwaggerSchema("Dönüştürülmüş Belgeleri Göster", Nullable = true)]
    public bool ShowConvertedDocuments { get; set; }
    /// <summary>
    /// List filters start as empty lists, but their nullable type lets a client send null instead;
    /// both reach the repository as sent.
    /// </summary>
    [SwaggerSchema("Türü", Nullable = true)]
    public List<string>? Kinds { get; set; } = new();

    [SwaggerSchema("Tip ( İade ,Tevkifat ,İstisna ,İhraçKayıtlı, SGK, Konsinye, Proforma, HızlıSatış,Restaurant ,Tevkifatİade )", Nullable = true)]
    public List<string>? Types { get; set; } = new();

    [SwaggerSchema("İptal", Nullable = true)]
    public List<bool>? Cancels { get; set; } = new();

    [SwaggerSchema("kkuls", Nullable = true)]
    public List<string>? Registrants { get; set; } = new();

    [SwaggerSchema("dkuls", Nullable = true)]
    public List<string>? Changers { get; set; } = new();

    /// <summary>
    /// cgrup1 to cgrup6 are integer lists passed to the filter under the same names.
    /// </summary>
    [SwaggerSchema("cgrup1", Nullable = true)]
    public List<int>? cgrup1 { get; set; } = new();

    [SwaggerSchema("cgrup2", Nullable = true)]
    public List<int>? cgrup2 { get; set; } = new();

    [SwaggerSchema("cgrup3", Nullable = true)]
    public List<int>? cgrup3 { get; set; } = new();

    [SwaggerSchema("cgrup4", Nullable = true)]
    public List<int>? cgrup4 { get; set; } = new();

    [SwaggerSchema("cgrup5", Nullable = true)]
    public List<int>? cgrup5 { get; set; } = new();

    [SwaggerSchema("cgrup6", Nullable = true)]
    public List<int>? cgrup6 { get; set; } = new();

    /// <summary>
    /// CustomerCodeFrom and CustomerCodeTo default to empty strings rather than null when omitted.
    /// </summary>
    [SwaggerSchema("CariKodFrom", Nullable = true)]
    public string? CustomerCodeFrom { get; set; } = string.Empty;
    [SwaggerSchema("CariKodTo", Nullable = true)]

    public string? CustomerCodeTo { get; set; } = string.Empty;

    [SwaggerSchema("CariIsim", Nullable = true)]
    public string? CustomerName { get; set; } = string.Empty;

    [SwaggerSchema("BelgeNo", Nullable = true)]
    public string? DocumentNumber { get; set; } = string.Empty;

    /// <summary>
    /// The handler sends this enum as its member name via ToString, so renaming an InvoiceOperation
    /// member changes the text the repository receives.
    /// </summary>
    [SwaggerSchema("fatTru ( SatisFaturasi, AlisFaturasi, SatisIrsaliyesi, AlisIrsaliyesi, AlinanSiparis, VerilenSiparis, Fatura, Irsaliye, Siparis, Talep, Teklif, TalepTeklifListesi, AmbarGiris, AmbarCikis, AmbarGirisCikis, DepoTransferi, Masraf ", Nullable = true)]
    public InvoiceOperation fatTru { get; set; } = InvoiceOperation.Fatura;

    /// <summary>
    /// PageNumber and PageSize default to 1 and 10. The handler reads them with .Value, so an
    /// explicit null throws there and comes back as a failed Response rather than falling back to
    /// the default.
    /// </summary>
    [SwaggerSchema("Sayfa Numarası", Nullable = true)]
    public int? PageNumber { get; set; } = 1;

    [SwaggerSchema("Sayfa Boyutu", Nullable = true)]
    public int? PageSize { get; set; } = 10;
}
