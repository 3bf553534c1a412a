/*
 * MediatR query asking for a customer's balance lines by CariID; the required keyword forces
 * callers to set it when constructing the request.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.Customer.GetCustomerBalanceProcedure;

public class GetCustomerBalanceProcedureRequest : IRequest<Response<GetCustomerBalanceProcedureResponse>>
{
    [Required]
    [SwaggerSchema("CariID (zorunlu)", Nullable = false)]
    public required int CariID { get; set; }
}
