/*
 * Request to delete one customer note by ID. The required modifier forces every object initializer
 * to set ID, and the attributes mark it mandatory and non-nullable in the API schema.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Models;
namespace ZensaRo.Application.Features.Customer.DeleteCustomerNotes;

public class DeleteCustomerNotesRequest : IRequest<Response<DeleteCustomerNotesResponse>>
{
    [Required]
    [SwaggerSchema("ID (zorunlu)", Nullable = false)]
    public required int ID { get; set; }

}
