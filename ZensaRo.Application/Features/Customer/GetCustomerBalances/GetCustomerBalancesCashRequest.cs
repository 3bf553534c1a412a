/*
 * MediatR request for a customer's cash balances, keyed by the required integer ID that Swagger
 * lists as non-nullable.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Customer.GetCustomerBalances;

public class GetCustomerBalancesCashRequest : IRequest<Models.Response<GetCustomerBalancesCashResponse>>
{
    [Required]
    [SwaggerSchema("ID (zorunlu)", Nullable = false)]
    public required int ID { get; set; }
}
