/*
 * MediatR command asking for one customer to be deleted by its required integer ID; the handler
 * answers with a Response wrapping DeleteCustomerResponse.
 */
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;
using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.Customer.DeleteCustomer;

public class DeleteCustomerRequest : IRequest<Response<DeleteCustomerResponse>>
{
    [Required]
    [SwaggerSchema("Cari Id (zorunlu)", Nullable = false)]
    public required int ID { get; set; }

    [SwaggerSchema("Silen Kullanıcı", Nullable = true)]
    public string? DeleteUser { get; set; }

}
