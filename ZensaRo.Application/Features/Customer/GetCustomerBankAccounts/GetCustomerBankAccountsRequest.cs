/*
 * MediatR request for a customer's bank accounts, identified by the required integer ID, which
 * Swagger shows as non-nullable.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Customer.GetCustomerBankAccounts;

public class GetCustomerBankAccountsRequest : IRequest<Models.Response<GetCustomerBankAccountsResponse>>
{
    [Required]
    [SwaggerSchema("ID (zorunlu)", Nullable = false)]
    public required int ID { get; set; }
}
