/*
 * MediatR request for stock records by StokID. Both the required modifier and [Required] demand
 * the ID. PageNumber and PageSize default to 1 and 10, and GetStockRequestHandler applies them to
 * the rows it finds.
 */
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Stock.GetStock;

public class GetStockRequest : IRequest<Models.Response<GetStockResponse>>
{
    [Required]
    [SwaggerSchema("StokID (zorunlu)", Nullable = false)]
    public required int ID { get; set; }

    /// <summary>
    /// Sayfa numarası
    /// </summary>
    [SwaggerSchema("Sayfa Numarası", Nullable = true)]
    public int? PageNumber { get; set; } = 1;

    /// <summary>
    /// Sayfa boyutu
    /// </summary>
    [SwaggerSchema("Sayfa Boyutu", Nullable = true)]
    public int? PageSize { get; set; } = 10;
}
