/*
 * Defines the query for the moving warehouse report, which MediatR sends to the handler that
 * returns a Response of GetMovingWarehouseReportResponse. Each property becomes a stored procedure
 * argument. Null values mostly get their defaults in the handler rather than here, and a few
 * properties also decide whether an inventory summary is built.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Stock.GetMovingWarehouseReport;

public class GetMovingWarehouseReportRequest : IRequest<Response<GetMovingWarehouseReportResponse>>
{
    [SwaggerSchema("Sayfa Numarası", Nullable = true)]
    public int? PageNumber { get; set; } = 0;
    [SwaggerSchema("Sayfa Boyutu", Nullable = true)]
    public int? PageSize { get; set; } = 10;
    /// <summary>
    /// Status and Branch have no default and reach both queries unchanged.
    /// </summary>
    [SwaggerSchema("Durum bilgisi")] public string Status { get; set; }
    [SwaggerSchema("Şube bilgisi")] public string Branch { get; set; }
    /// <summary>
    /// When StockCode and StockCode2 are both non-empty and equal after trimming, the handler also
    /// builds the inventory summary for StockId.
    /// </summary>
    [SwaggerSchema("Stok kodu")] public string? StockCode { get; set; }
    [SwaggerSchema("İkinci stok kodu")] public string? StockCode2 { get; set; }
    [SwaggerSchema("Stok ismi")] public string? StockName { get; set; }
    [SwaggerSchema("Barkod")] public string? Barcode { get; set; }
    [SwaggerSchema("Üretici kodu")] public string? ManufacturerCode { get; set; }
    [SwaggerSchema("Grup kodu 1")] public string? GroupCode1 { get; set; }
    [SwaggerSchema("Grup kodu 2")] public string? GroupCode2 { get; set; }
    [SwaggerSchema("Grup kodu 3")] public string? GroupCode3 { get; set; }
    [SwaggerSchema("Grup kodu 4")] public string? GroupCode4 { get; set; }
    [SwaggerSchema("Grup kodu 5")] public string? GroupCode5 { get; set; }
    [SwaggerSchema("Grup kodu 6")] public string? GroupCode6 { get; set; }
    [SwaggerSchema("Kilitli olanları göster")] public string? LockedRecords { get; set; }
    /// <summary>
    /// Dates are yyyyMMdd strings, and the handler sends 00010101 when a date is null.
    /// </summary>
    [SwaggerSchema("Başlangıç tarihi (yyyyMMdd)")] public string? StartDate { get; set; }
    [SwaggerSchema("Bitiş tarihi (yyyyMMdd)")] public string? EndDate { get; set; }
    [SwaggerSchema("Kaydı oluşturan kullanıcı")] public string? CreatedBy { get; set; }
    [SwaggerSchema("Düzenleyen kullanıcı")] public string? UpdatedBy { get; set; }
    [SwaggerSchema("Silinen kayıtları göster")] public bool? ShowDeletedRecords { get; set; }
    [SwaggerSchema("Belge numarası")] public string? DocumentNo { get; set; }
    [SwaggerSchema("Giriş/Çıkış bilgisi")] public string? InOutType { get; set; }
    [SwaggerSchema("Cari ID bilgisi")] public int? CustomerId { get; set; }
    [SwaggerSchema("Devir hareketi")] public string? TransferTransaction { get; set; }
    /// <summary>
    /// Holds a comma-separated list. The handler wraps each part in single quotes and doubles any
    /// quotes inside it before passing the list on.
    /// </summary>
    [SwaggerSchema("Belge tipi")] public string? DocumentType { get; set; }
    [SwaggerSchema("Minimum miktar")] public decimal? Quantity1 { get; set; }
    [SwaggerSchema("Maksimum miktar")] public decimal? Quantity2 { get; set; }
    [SwaggerSchema("İşlem başlangıç tarihi (yyyyMMdd)")] public string? TransactionDate1 { get; set; }
    [SwaggerSchema("İşlem bitiş tarihi (yyyyMMdd)")] public string? TransactionDate2 { get; set; }
    [SwaggerSchema("Minimum fiyat")] public decimal? Price1 { get; set; }
    [SwaggerSchema("Maksimum fiyat")] public decimal? Price2 { get; set; }
    [SwaggerSchema("Minimum tutar")] public decimal? Amount1 { get; set; }
    [SwaggerSchema("Maksimum tutar")] public decimal? Amount2 { get; set; }
    [SwaggerSchema("Depo ID bilgisi")] public int? WarehouseId { get; set; }
    /// <summary>
    /// Only a value of -1 skips the inventory summary, so a null StockId still lets it run.
    /// </summary>
    [SwaggerSchema("Stok ID bilgisi")] public int? StockId { get; set; }
    [SwaggerSchema("Yürüyen bakiye")] public bool? RunningBalance { get; set; }
    /// <summary>
    /// CalculationType, MinusIncluded and ZeroIncluded feed only the inventory summary query.
    /// </summary>
    [SwaggerSchema("Hesaplama Tipi")] public string? CalculationType { get; set; }
    /// <summary>
    /// Sent only to the list query, never to the totals query.
    /// </summary>
    [SwaggerSchema("Sıralama metni")] public string? SortExpression { get; set; }
    [SwaggerSchema("Eksi Dahil")] public bool? MinusIncluded { get; set; } = false;
    [SwaggerSchema("Sifir Dahil")] public bool? ZeroIncluded { get; set; } = false;
}
