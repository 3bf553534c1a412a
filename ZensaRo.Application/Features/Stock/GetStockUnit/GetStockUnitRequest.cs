/*
 * Carries the stock ID whose units are listed; it must be supplied and is sent to the procedure as
 * ID.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Stock.GetStockUnit;

public class GetStockUnitRequest : IRequest<Models.Response<GetStockUnitResponse>>
{
    [Required]
    [SwaggerSchema(Description = "StokID (zorunlu)", Nullable = false)]
    public required int ID { get; set; }
}
