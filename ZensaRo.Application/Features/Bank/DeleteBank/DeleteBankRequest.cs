/*
 * Delete command for one bank, answered by DeleteBankRequestHandler with a
 * Response<DeleteBankResponse>. ID names the bank and is mandatory twice: the required modifier
 * enforces it when the object is built, and [Required] during model validation.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Bank.DeleteBank
{
    public class DeleteBankRequest : IRequest<ZensaRo.Application.Models.Response<DeleteBankResponse>>
    {
        /// <summary>
        /// Banka Id
        /// </summary>
        [Required]
        [SwaggerSchema("Banka Id (zorunlu)", Nullable = false)]
        public required int ID { get; set; }

        /// <summary>
        /// Silen Kullanıcı
        /// </summary>

        [SwaggerSchema("Silen Kullanıcı (zorunlu)", Nullable = false)]
        public string DeleteUser { get; set; }
    }
}
