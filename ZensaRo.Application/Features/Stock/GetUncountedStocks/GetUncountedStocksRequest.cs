/*
 * Input for the uncounted stocks query: six optional group codes, a warehouse ID, a required date
 * range, and paging that defaults to page 1 of 10 rows.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Stock.GetUncountedStocks;

public class GetUncountedStocksRequest : IRequest<Response<GetUncountedStocksResponse>>
{
    /// <summary>
    /// The group strings have no initializer, so an omitted group arrives as null.
    /// </summary>
    [SwaggerSchema("Grup 1 kodu")]
    public string Group1 { get; set; }

    [SwaggerSchema("Grup 2 kodu")]
    public string Group2 { get; set; }

    [SwaggerSchema("Grup 3 kodu")]
    public string Group3 { get; set; }

    [SwaggerSchema("Grup 4 kodu")]
    public string Group4 { get; set; }

    [SwaggerSchema("Grup 5 kodu")]
    public string Group5 { get; set; }

    [SwaggerSchema("Grup 6 kodu")]
    public string Group6 { get; set; }

    /// <summary>
    /// WarehouseID is an int, so it is 0 when not sent.
    /// </summary>
    [SwaggerSchema("Depo ID")]
    public int WarehouseID { get; set; }

    [SwaggerSchema("Başlangıç tarihi (yyyy-MM-dd)")]
    [Required]
    public DateTime StartDate { get; set; }

    [SwaggerSchema("Bitiş tarihi (yyyy-MM-dd)")]
    [Required]
    public DateTime EndDate { get; set; }

    [SwaggerSchema("Sayfa Numarası", Nullable = true)]
    public int? PageNumber { get; set; } = 1;

    [SwaggerSchema("Sayfa Boyutu", Nullable = true)]
    public int? PageSize { get; set; } = 10;
}
