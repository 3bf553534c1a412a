/*
 * Carries the ID of the stock transaction record to fetch; the Required attribute and the required
 * modifier both make callers supply it.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Stock.GetStockTransactionWithTransactionID;

public class GetStockTransactionWithTransactionIDRequest : IRequest<Models.Response<GetStockTransactionWithTransactionIDResponse>>
{
    [Required]
    [SwaggerSchema(Description = "StokHareketleriID (zorunlu)", Nullable = false)]
    public required int TransactionId { get; set; }
}
