/*
 * Request to delete one customer guarantor by ID. Because of the required modifier, ID must be set
 * wherever the request is constructed, and the attributes mark it mandatory in the API schema.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Models;
namespace ZensaRo.Application.Features.Customer.DeleteCustomerGuarantorDelete;

public class DeleteCustomerGuarantorRequest : IRequest<Response<DeleteCustomerGuarantorResponse>>
{
    [Required]
    [SwaggerSchema("ID (zorunlu)", Nullable = false)]
    public required int ID { get; set; }

}
