/*
 * MediatR request carrying a required main stock id, enforced by both the Required attribute and
 * the required modifier.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Stock.GetStockModelCard;

public class GetStockModelCardRequest : IRequest<Response<GetStockModelCardResponse>>
{
    [Required]
    [SwaggerSchema("AnaStokID (zorunlu)", Nullable = false)]
    public required int MainStockId { get; set; }
}
