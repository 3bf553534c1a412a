/*
 * Carries the ID whose previous and next record IDs the handler looks up through the customer
 * repository.
 */
using System.ComponentModel.DataAnnotations;
using ZensaRo.Application.Models;
using Swashbuckle.AspNetCore.Annotations;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerOrderRecordGet
{
    public class GetCustomerOrderRecordGetRequest : IRequest<Response<GetCustomerOrderRecordGetResponse>>
    {
        [SwaggerSchema("ID (zorunlu)", Nullable = false)]
        [Required]
        public required int ID { get; set; }
    }
}
