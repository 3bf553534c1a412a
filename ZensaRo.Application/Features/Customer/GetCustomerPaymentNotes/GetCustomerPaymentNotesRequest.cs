/*
 * Carries the ID that the payment notes handler passes to the customer repository lookup; nothing
 * checks its range.
 */
using System.ComponentModel.DataAnnotations;
using ZensaRo.Application.Models;
using Swashbuckle.AspNetCore.Annotations;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerPaymentNotes
{
    public class GetCustomerPaymentNotesRequest : IRequest<Response<GetCustomerPaymentNotesResponse>>
    {
        [SwaggerSchema("ID (zorunlu)", Nullable = false)]
        [Required]
        public required int ID { get; set; }
    }
}
