/*
 * Carries the filters, sort choice and paging for the stock list query, which MediatR passes to
 * GetStockListRequestHandler. Most filters are strings handed on as stored-procedure parameters
 * exactly as sent, with null going through as null. The handler substitutes defaults only for the
 * dates, Description1, InactiveDays and a zero page number. The Swagger attributes only describe
 * each field in the generated schema.
 */
using ZensaRo.Application.Models;
using ZensaRo.Domain.Repositories;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Stock.StockListProcess;

public class GetStockListRequest : IRequest<Response<GetStockListResponse>>
{
    [SwaggerSchema("Durum", Nullable = true)]
    public string Status { get; set; }
    [SwaggerSchema("Şube", Nullable = true)]
    public string Branch { get; set; }
    [SwaggerSchema("Kod", Nullable = true)]
    public string Code { get; set; }
    [SwaggerSchema("Kod2", Nullable = true)]
    public string Code2 { get; set; }
    [SwaggerSchema("İsim", Nullable = true)]
    public string Name { get; set; }
    [SwaggerSchema("Barkod", Nullable = true)]
    public string Barcode { get; set; }
    [SwaggerSchema("ÜreticiKodu", Nullable = true)]
    public string ManufacturerCode { get; set; }
    [SwaggerSchema("GrupKodu1", Nullable = true)]
    public string GroupCode1 { get; set; }
    [SwaggerSchema("GrupKodu2", Nullable = true)]
    public string GroupCode2 { get; set; }
    [SwaggerSchema("GrupKodu3", Nullable = true)]
    public string GroupCode3 { get; set; }
    [SwaggerSchema("GrupKodu4", Nullable = true)]
    public string GroupCode4 { get; set; }
    [SwaggerSchema("GrupKodu5", Nullable = true)]
    public string GroupCode5 { get; set; }
    [SwaggerSchema("GrupKodu6", Nullable = true)]
    public string GroupCode6 { get; set; }
    [SwaggerSchema("MarkaID", Nullable = true)]
    public string BrandId { get; set; }
    [SwaggerSchema("ModelID", Nullable = true)]
    public string ModelId { get; set; }
    [SwaggerSchema("KilitliOlanlar", Nullable = true)]
    public string LockedOnes { get; set; }
    /// <summary>
    /// When null, the handler sends "00010101" in place of the start date, and does the same for
    /// the end date.
    /// </summary>
    [SwaggerSchema("BaşlangıçTarihi", Nullable = true)]
    public string? StartDate { get; set; }
    [SwaggerSchema("BitişTarihi", Nullable = true)]
    public string? EndDate { get; set; }
    [SwaggerSchema("KaydedenKullanici", Nullable = true)]
    public string CreatedByUser { get; set; }
    [SwaggerSchema("DüzenleyenKullanici", Nullable = true)]
    public string UpdatedByUser { get; set; }
    [SwaggerSchema("SilinenKayitlariGoster", Nullable = false)]
    public bool ShowDeletedRecords { get; set; }
    [SwaggerSchema("Bakiye1", Nullable = false)]
    public decimal Balance1 { get; set; }
    [SwaggerSchema("Bakiye2", Nullable = false)]
    public decimal Balance2 { get; set; }
    /// <summary>
    /// A null value is sent as an empty string.
    /// </summary>
    [SwaggerSchema("Açıklama1", Nullable = true)]
    public string? Description1 { get; set; }
    [SwaggerSchema("TeraziUrunu", Nullable = true)]
    public string? ScaleProduct { get; set; }
    /// <summary>
    /// A null value is sent as "0".
    /// </summary>
    [SwaggerSchema("İşlemGörmeyenGun", Nullable = true)]
    public string? InactiveDays { get; set; }
    [SwaggerSchema("BakiyeGosterme", Nullable = false)]
    public bool HideBalance { get; set; }
    /// <summary>
    /// Used only when it is made up entirely of word characters and dots. Otherwise no ordering
    /// text is sent at all.
    /// </summary>
    [SwaggerSchema("SortColumn", Nullable = true)]
    public string? SortColumn { get; set; }
    /// <summary>
    /// Only "ASC" or "DESC", in any letter case, is kept as the direction. Any other value leaves
    /// the direction blank while the column is still applied.
    /// </summary>
    [SwaggerSchema("isAscDsc", Nullable = true)]
    public string? isAscDsc { get; set; } = "DESC";


    #region Pagination

    /// <summary>
    /// Zero is treated as page 1, and the handler sends a zero-based index. An explicit null makes
    /// the handler return a failed Response.
    /// </summary>
    [SwaggerSchema("Sayfa Numarası", Nullable = true)]
    public int? PageNumber { get; set; } = 0;
    /// <summary>
    /// Sent as the rows-per-page count and also used to compute TotalPages. An explicit null makes
    /// the handler return a failed Response.
    /// </summary>
    [SwaggerSchema("Sayfa Boyutu", Nullable = true)]
    public int? PageSize { get; set; } = 10;

    #endregion
}
