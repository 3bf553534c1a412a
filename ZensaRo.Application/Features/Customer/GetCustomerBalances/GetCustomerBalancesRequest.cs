/*
 * MediatR request for customer balances, carrying a required integer ID that Swagger shows as
 * non-nullable.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Customer.GetCustomerBalances;

public class GetCustomerBalancesRequest : IRequest<Models.Response<GetCustomerBalancesResponse>>
{
    [Required]
    [SwaggerSchema("ID (zorunlu)", Nullable = false)]
    public required int ID { get; set; }
}
