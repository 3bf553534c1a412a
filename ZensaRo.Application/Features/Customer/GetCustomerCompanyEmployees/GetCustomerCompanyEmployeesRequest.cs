/*
 * MediatR request for a customer's company contacts, keyed by the integer ID, which is required
 * and shown as non-nullable in the Swagger schema.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Customer.GetCustomerCompanyEmployees;

public class GetCustomerCompanyEmployeesRequest : IRequest<Models.Response<GetCustomerCompanyEmployeesResponse>>
{
    [Required]
    [SwaggerSchema("ID (zorunlu)", Nullable = false)]
    public required int ID { get; set; }
}
