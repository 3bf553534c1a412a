/*
 * Request to delete one customer bank account by ID. ID must be set because of the required
 * modifier, and the schema description shown for it names the ID it refers to.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Models;
namespace ZensaRo.Application.Features.Customer.DeleteCustomerBankAccounts;

public class DeleteCustomerBankAccountsRequest : IRequest<Response<DeleteCustomerBankAccountsResponse>>
{
    [Required]
    [SwaggerSchema("CariBankaHesaplariID (zorunlu)", Nullable = false)]
    public required int ID { get; set; }

}
