/*
 * Filter, sort and paging input for the stock price list. Every text filter is optional, and the
 * handler sends a missing one as SQL NULL. Sorting and paging fields come with defaults that the
 * handler interprets.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Stock.GetStockPriceList;

public class GetStockPriceListRequest : IRequest<Response<GetStockPriceListResponse>>
{
    [SwaggerSchema("Durum", Nullable = true)]
    public string? Status { get; set; } // Durum

    [SwaggerSchema("Şube", Nullable = true)]
    public string? Branch { get; set; } // Sube

    [SwaggerSchema("Stok Kodu", Nullable = true)]
    public string? StockCode { get; set; } // Kod

    [SwaggerSchema("Stok İsmi", Nullable = true)]
    public string? StockName { get; set; } // Isim

    [SwaggerSchema("Barkod", Nullable = true)]
    public string? Barcode { get; set; } // Barkod

    [SwaggerSchema("Üretici Kodu", Nullable = true)]
    public string? ProducerCode { get; set; } // UreticiKodu

    [SwaggerSchema("Grup Kodu 1", Nullable = true)]
    public string? GroupCode1 { get; set; } // GrupKodu1   

    [SwaggerSchema("Grup Kodu 2", Nullable = true)]
    public string? GroupCode2 { get; set; } // GrupKodu2

    [SwaggerSchema("Grup Kodu 3", Nullable = true)]
    public string? GroupCode3 { get; set; } // GrupKodu3

    [SwaggerSchema("Grup Kodu 4", Nullable = true)]
    public string? GroupCode4 { get; set; } // GrupKodu4

    [SwaggerSchema("Grup Kodu 5", Nullable = true)]
    public string? GroupCode5 { get; set; } // GrupKodu5

    [SwaggerSchema("Grup Kodu 6", Nullable = true)]
    public string? GroupCode6 { get; set; } // GrupKodu6
    
    /// <summary>
    /// Declared non-nullable, yet the handler still maps a null value to DBNull.
    /// </summary>
    [SwaggerSchema("Kilitli Olanlar", Nullable = true)]
    public string LockedItems { get; set; } // KilitliOlanlar

    [SwaggerSchema("Koşul", Nullable = false)]
    public bool Condition { get; set; } // Kosul

    /// <summary>
    /// Used only when it matches the handler's identifier pattern; otherwise no ordering text is
    /// sent.
    /// </summary>
    public string SortColumn { get; set; } // Siralama   
    /// <summary>
    /// Trimmed and compared case-insensitively with ASC. Anything else, including null or "asc x",
    /// yields DESC.
    /// </summary>
    public string isAscDsc { get; set; } = "DESC";

    /// <summary>
    /// Defaults to 0. The handler substitutes 1 only for null, so an omitted page number is
    /// reported back as 0.
    /// </summary>
    [SwaggerSchema("Sayfa Numarası", Nullable = true)]
    public int? PageNumber { get; set; } = 0;

    [SwaggerSchema("Sayfa Boyutu", Nullable = true)]
    public int? PageSize { get; set; } = 10;
}
