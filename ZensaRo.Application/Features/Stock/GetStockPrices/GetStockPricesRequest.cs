/*
 * MediatR request for one stock item's prices. ID is mandatory, and Type defaults to "A" when the
 * caller leaves it out; both are passed unchanged to the stored procedure.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Stock.GetStockPrices;

public class GetStockPricesRequest : IRequest<Response<GetStockPricesResponse>>
{
    [Required]
    [SwaggerSchema("ID (zorunlu)", Nullable = false)]
    public required int ID { get; set; }

    [SwaggerSchema("Tip", Nullable = false)]
    public string Type { get; set; } = "A";
}
