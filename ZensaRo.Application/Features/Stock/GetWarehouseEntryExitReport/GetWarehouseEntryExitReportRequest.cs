/*
 * Filter and paging input for the warehouse entry and exit report, which the handler copies
 * property by property onto a WarehouseEntryExitReportFilter. The list filters default to empty
 * lists and the strings to empty strings, so a property the client leaves out arrives as an empty
 * value rather than null. Paging defaults to page 1 with 10 rows.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Invoice.Dtos;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Stock.GetWarehouseEntryExitReport;

public class GetWarehouseEntryExitReportRequest : IRequest<Response<GetWarehouseEntryExitReportResponse>>
{
    /// <summary>
    /// An explicit null from the client replaces the empty-list default and reaches the filter as
    /// null.
    /// </summary>
    [SwaggerSchema("Türü", Nullable = true)]
    public List<string>? Kinds { get; set; } = new List<string>();
    [SwaggerSchema("Tip", Nullable = true)]
    public List<string>? Types { get; set; } = new List<string>();
    [SwaggerSchema("İptal", Nullable = true)]
    public List<bool>? Cancels { get; set; } = new List<bool>();
    [SwaggerSchema("kkuls", Nullable = true)]
    public List<string>? Registrants { get; set; } = new List<string>();
    [SwaggerSchema("dkuls", Nullable = true)]
    public List<string>? Changers { get; set; } = new List<string>();

    /// <summary>
    /// The six cgrup lists are integer filters handed to the filter under the same names.
    /// </summary>
    [SwaggerSchema("cgrup1", Nullable = true)]
    public List<int>? cgrup1 { get; set; } = new List<int>();
    [SwaggerSchema("cgrup2", Nullable = true)]
    public List<int>? cgrup2 { get; set; } = new List<int>();
    [SwaggerSchema("cgrup3", Nullable = true)]
    public List<int>? cgrup3 { get; set; } = new List<int>();
    [SwaggerSchema("cgrup4", Nullable = true)]
    public List<int>? cgrup4 { get; set; } = new List<int>();
    [SwaggerSchema("cgrup5", Nullable = true)]
    public List<int>? cgrup5 { get; set; } = new List<int>();
    [SwaggerSchema("cgrup6", Nullable = true)]
    public List<int>? cgrup6 { get; set; } = new List<int>();
    /// <summary>
    /// The date bounds stay null when omitted, and the handler forwards them as they are.
    /// </summary>
    [SwaggerSchema("Tarih1", Nullable = true)]
    public DateTime? InvoiceDateFrom { get; set; }


    [SwaggerSchema("Tarih2", Nullable = true)]
    public DateTime? InvoiceDateTo { get; set; }


    [SwaggerSchema("KayitTarihi1", Nullable = true)]
    public DateTime? RegisterDateFrom { get; set; }

    [SwaggerSchema("Kayıt Bitiş Tarihi", Nullable = true)]
    public DateTime? RegisterDateTo { get; set; }

    [SwaggerSchema("CariKodFrom", Nullable = true)]
    public string CustomerCodeFrom { get; set; } = string.Empty;

    [SwaggerSchema("CariKodTo", Nullable = true)]
    public string CustomerCodeTo { get; set; } = string.Empty;

    [SwaggerSchema("CariIsim", Nullable = true)]
    public string CustomerName { get; set; } = string.Empty;

    [SwaggerSchema("BelgeNo", Nullable = true)]
    public string DocumentNumber { get; set; } = string.Empty;

    /// <summary>
    /// A plain bool, so it is false unless the client sets it.
    /// </summary>
    [SwaggerSchema("Dönüştürülmüş Belgeleri Göster", Nullable = true)]
    public bool ShowConvertedDocuments { get; set; }

    /// <summary>
    /// Defaults to a fixed value that is copied into the filter unchanged, though a client may send
    /// another.
    /// </summary>
    [SwaggerSchema("AmbarGirisCikis", Nullable = false)]
    public string fatTru { get; set; } = "AmbarGirisCikis";

    /// <summary>
    /// The handler casts both paging values to int, so an explicit null fails there and the request
    /// returns a Fail response.
    /// </summary>
    [SwaggerSchema("Sayfa Numarası", Nullable = true)]
    public int? PageNumber { get; set; } = 1;

    [SwaggerSchema("Sayfa Boyutu", Nullable = true)]
    public int? PageSize { get; set; } = 10;
}
