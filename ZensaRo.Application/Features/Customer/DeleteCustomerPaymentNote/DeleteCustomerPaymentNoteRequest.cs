/*
 * MediatR request carrying one integer ID for a payment-note delete; the required keyword forces
 * callers to set ID when constructing it.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerPaymentNote;

public class DeleteCustomerPaymentNoteRequest : IRequest<Response<DeleteCustomerPaymentNoteResponse>>
{
    [Required]
    [SwaggerSchema("ID (zorunlu)", Nullable = false)]
    public required int ID { get; set; }
}
