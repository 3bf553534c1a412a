/*
 * Carries the single stock ID for the next-stock query; MediatR routes it to the handler that
 * returns GetByNextStockResponse inside a Response.
 */
using ZensaRo.Application.Models.Stock.Dtos;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Stock.GetByNextStock
{
    public class GetByNextStockRequest : IRequest<Models.Response<GetByNextStockResponse>>
    {
        [Required]
        [SwaggerSchema("StokID (zorunlu)", Nullable = false)]
        public required int ID { get; set; }
    }
}
