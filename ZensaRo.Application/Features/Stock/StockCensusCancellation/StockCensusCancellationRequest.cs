/*
 * Asks to cancel the stock count for the given Date. The handler passes Date unchanged to the
 * stock repository and answers with a StockCensusCancellationResponse.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Stock.StockCensusCancellation
{
    public class StockCensusCancellationRequest : IRequest<Response<StockCensusCancellationResponse>>
    {
        [Required]
        [SwaggerSchema("Tarih", Nullable = true)]
        public DateTime Date { get; set; }
    }
}
