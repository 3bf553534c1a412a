/*
 * Carries the ID that the notes handler passes to p_CariNotlari under the key ID; its range is not
 * checked.
 */
using System.ComponentModel.DataAnnotations;
using ZensaRo.Application.Models;
using Swashbuckle.AspNetCore.Annotations;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerNotes
{
    public class GetCustomerNotesRequest : IRequest<Response<GetCustomerNotesResponse>>
    {
        [SwaggerSchema("ID (zorunlu)", Nullable = false)]
        [Required]
        public required int ID { get; set; }
    }
}
