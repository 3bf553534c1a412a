/*
 * Carries the user name and day that select the visit routes to return.
 */
using System.ComponentModel.DataAnnotations;
using ZensaRo.Application.Models;
using Swashbuckle.AspNetCore.Annotations;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerRoute
{
    public class GetCustomerRouteRequest : IRequest<Response<GetCustomerRouteResponse>>
    {
        [SwaggerSchema("Kullanici (zorunlu)", Nullable = false)]
        [Required]
        public required string UserName { get; set; }
        /// <summary>
        /// Both properties use the required modifier and the Required attribute, but Day is a plain
        /// string and nothing here checks its format.
        /// </summary>
        [SwaggerSchema("Gun (zorunlu)", Nullable = false)]
        [Required]
        public required string Day { get; set; }
    }
}
