/*
 * MediatR request carrying one required customer code, answered with a Response that wraps
 * GetCustomerResponse.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Customer.GetCustomer;

public class GetCustomerRequest : IRequest<Models.Response<GetCustomerResponse>>
{
    [Required]
    [SwaggerSchema("CariKod (zorunlu)", Nullable = false)]
    public required string CustomerCode { get; set; }
}
