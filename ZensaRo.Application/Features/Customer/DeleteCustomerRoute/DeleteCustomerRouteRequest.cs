/*
 * MediatR request naming the user and the day whose route entries should be deleted; both strings
 * are marked required and must be set on construction.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerRoute;

public class DeleteCustomerRouteRequest : IRequest<Response<DeleteCustomerRouteResponse>>
{
    [Required]
    [SwaggerSchema("Kullanici (zorunlu)", Nullable = false)]
    public required string UserName { get; set; }

    [Required]
    [SwaggerSchema("Gun (zorunlu)", Nullable = false)]
    public required string Day { get; set; }
}
