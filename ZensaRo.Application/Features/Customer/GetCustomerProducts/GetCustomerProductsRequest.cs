/*
 * Carries the single ID that the products handler passes to p_CariUrunleri under the key ID; the
 * value is not range-checked here.
 */
using System.ComponentModel.DataAnnotations;
using ZensaRo.Application.Models;
using Swashbuckle.AspNetCore.Annotations;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerProducts
{
    public class GetCustomerProductsRequest : IRequest<Response<GetCustomerProductsResponse>>
    {
        [SwaggerSchema("ID (zorunlu)", Nullable = false)]
        [Required]
        public required int ID { get; set; }
    }
}
