/*
 * MediatR request naming the date whose processed stock count is cancelled. The handler forwards
 * Date unchanged to the stock repository's cancellation method.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Stock.ProcessedStockCensusCancellation
{
    public class ProcessedStockCensusCancellationRequest : IRequest<Response<ProcessedStockCensusCancellationResponse>>
    {
        [Required]
        [SwaggerSchema(Description = "Tarih", Nullable = true)]
        public DateTime Date { get; set; }

    }
}
