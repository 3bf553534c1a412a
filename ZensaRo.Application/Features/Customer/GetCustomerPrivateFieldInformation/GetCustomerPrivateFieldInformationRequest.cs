/*
 * Carries the module ID and the module value that select custom field records.
 */
using System.ComponentModel.DataAnnotations;
using ZensaRo.Application.Models;
using Swashbuckle.AspNetCore.Annotations;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerPrivateFieldInformation
{
    public class GetCustomerPrivateFieldInformationRequest : IRequest<Response<GetCustomerPrivateFieldInformationResponse>>
    {
        
        [SwaggerSchema("ID (zorunlu)", Nullable = false)]
        [Required]
        public required int ModulID { get; set; }
        /// <summary>
        /// Unlike ModulID, Modul has neither the Required attribute nor the required modifier, so
        /// it can arrive null and is passed on as null.
        /// </summary>
        [SwaggerSchema("ID (zorunlu)", Nullable = false)]
        public string Modul { get; set; }
    }
}
