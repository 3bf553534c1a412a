/*
 * Request to delete one employee record of a customer company by ID. The required modifier makes
 * callers set ID, and the schema description shown for it names the ID it stands for.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Models;
namespace ZensaRo.Application.Features.Customer.DeleteCustomerCompanyEmployees;

public class DeleteCustomerCompanyEmployeesRequest : IRequest<Response<DeleteCustomerCompanyEmployeesResponse>>
{
    [Required]
    [SwaggerSchema("CariFirmaCalisanlariID (zorunlu)", Nullable = false)]
    public required int ID { get; set; }

}
