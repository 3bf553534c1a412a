/*
 * Carries the stock ID whose balance per warehouse and serial number is requested; MediatR routes
 * it to GetByBalanceToStockRequestHandler.
 */
using ZensaRo.Application.Models.Stock.Dtos;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Stock.GetByBalanceToStock
{
    public class GetByBalanceToStockRequest : IRequest<Models.Response<GetByBalanceToStockResponse>>
    {
        [Required]
        [SwaggerSchema("StokID (zorunlu)", Nullable = false)]
        public required int ID { get; set; }
    }
}
