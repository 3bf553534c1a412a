/*
 * Carries the filter and paging values for the stock inventory report through MediatR to its
 * handler, which answers with a paged Response of GetStockInventoryReportResponse. The handler
 * passes each filter to a stored procedure as a named parameter and fills in its own value when
 * one is missing: -1 for StockID, empty text for StockName and WarehouseID, and 1 for Status.
 * Empty date texts are sent as null, and the group, calculation and sales texts are passed through
 * as they are. The procedure does the filtering, and the handler does the paging in memory after
 * all rows have come back.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Stock.GetStockInventoryReport;

/// <summary>
/// Stok Envanter Raporu isteği
/// Yeni sistem - Parametreli sorgu kullanır
/// </summary>
public class GetStockInventoryReportRequest : IRequest<Response<GetStockInventoryReportResponse>>
{
    /// <summary>
    /// StokID - Spesifik bir stok için filtreleme
    /// </summary>
    [SwaggerSchema("StokID")]
    public int? StockID { get; set; }

    /// <summary>
    /// Başlangıç tarihi (yyyyMMdd formatında)
    /// </summary>
    [SwaggerSchema("Başlangıç tarihi (yyyyMMdd formatında)")]
    public string? StartDate { get; set; }

    /// <summary>
    /// Bitiş tarihi (yyyyMMdd formatında)
    /// </summary>
    [SwaggerSchema("Bitiş tarihi (yyyyMMdd formatında)")]
    public string? EndDate { get; set; }

    /// <summary>
    /// Hesaplama Tipi
    /// </summary>
    [SwaggerSchema("Hesaplama Tipi")]
    public string? CalculationType { get; set; }

    /// <summary>
    /// Satış
    /// </summary>
    [SwaggerSchema("Satış")]
    public string? Sales { get; set; }

    /// <summary>
    /// Stok İsmi
    /// </summary>
    [SwaggerSchema("Stok İsmi")]
    public string? StockName { get; set; }

    /// <summary>
    /// Grup Kodu 1 ID Stok
    /// </summary>
    [SwaggerSchema("Grup Kodu 1 ID Stok")]
    public string? GroupCode1StockID { get; set; }

    /// <summary>
    /// Grup Kodu 2 ID Stok
    /// </summary>
    [SwaggerSchema("Grup Kodu 2 ID Stok")]
    public string? GroupCode2StockID { get; set; }

    /// <summary>
    /// Grup Kodu 3 ID Stok
    /// </summary>
    [SwaggerSchema("Grup Kodu 3 ID Stok")]
    public string? GroupCode3StockID { get; set; }

    /// <summary>
    /// Grup Kodu 4 ID Stok
    /// </summary>
    [SwaggerSchema("Grup Kodu 4 ID Stok")]
    public string? GroupCode4StockID { get; set; }

    /// <summary>
    /// Grup Kodu 5 ID Stok
    /// </summary>
    [SwaggerSchema("Grup Kodu 5 ID Stok")]
    public string? GroupCode5StockID { get; set; }

    /// <summary>
    /// Grup Kodu 6 ID Stok
    /// </summary>
    [SwaggerSchema("Grup Kodu 6 ID Stok")]
    public string? GroupCode6StockID { get; set; }

    /// <summary>
    /// Depo ID
    /// </summary>
    [SwaggerSchema("Depo ID")]
    public string? WarehouseID { get; set; }

    /// <summary>
    /// Durumu (Aktif = 1, Pasif = 0)
    /// </summary>
    [SwaggerSchema("Durumu (Aktif = 1, Pasif = 0)")]
    public int? Status { get; set; }

    /// <summary>
    /// Sıfır Dahil Edilsin mi?
    /// </summary>
    [SwaggerSchema("Sıfır Dahil Edilsin mi?")]
    public bool? IncludeZero { get; set; } = false;

    /// <summary>
    /// Eksi Dahil Edilsin mi?
    /// </summary>
    [SwaggerSchema("Eksi Dahil Edilsin mi?")]
    public bool? IncludeNegative { get; set; } = false;

    // Pagination
    [SwaggerSchema("Sayfa Numarası", Nullable = true)]
    public int? PageNumber { get; set; } = 1;

    /// <summary>
    /// The handler also falls back to 10 when this is null, and uses it both to cut the page and to
    /// count pages. For example, PageNumber 3 with PageSize 10 skips the first 20 mapped rows and
    /// returns the next 10.
    /// </summary>
    [SwaggerSchema("Sayfa Boyutu", Nullable = true)]
    public int? PageSize { get; set; } = 10;
}
