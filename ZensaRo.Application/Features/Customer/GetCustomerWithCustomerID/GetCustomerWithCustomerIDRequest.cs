/*
 * MediatR request naming one customer by integer Id, which its handler sends to p_CariGetirID as
 * the ID parameter.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Customer.GetCustomerWithCustomerID;

public class GetCustomerWithCustomerIDRequest : IRequest<Models.Response<GetCustomerWithCustomerIDResponse>>
{
    [Required]
    [SwaggerSchema("CariID (zorunlu)", Nullable = false)]
    public required int Id { get; set; }
}
