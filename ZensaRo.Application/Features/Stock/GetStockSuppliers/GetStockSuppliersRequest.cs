/*
 * MediatR request for a stock item's suppliers. ID must be supplied, enforced by both the Required
 * attribute and the required modifier.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Stock.GetStockSuppliers;

public class GetStockSuppliersRequest : IRequest<Response<GetStockSuppliersResponse>>
{
    [Required]
    [SwaggerSchema("StokID (zorunlu)", Nullable = false)]
    public required int ID { get; set; }
}
