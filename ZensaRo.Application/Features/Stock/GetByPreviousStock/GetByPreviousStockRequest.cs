/*
 * Carries the single stock ID for the previous-stock query; MediatR routes it to the handler that
 * returns GetByPreviousStockResponse inside a Response.
 */
using ZensaRo.Application.Models.Stock.Dtos;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Stock.GetByPreviousStock
{
    public class GetByPreviousStockRequest : IRequest<Models.Response<GetByPreviousStockResponse>>
    {
        [Required]
        [SwaggerSchema("StokID (zorunlu)", Nullable = false)]
        public required int ID { get; set; }
    }
}
