/*
 * Delete command for one bank cheque account, answered by DeleteBankCheckRequestHandler with a
 * Response<DeleteBankCheckResponse>. ID is mandatory through the required modifier and the
 * [Required] attribute, and it is sent unchanged as the procedure's ID parameter.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Bank.DeleteBankCheck
{
    public class DeleteBankCheckRequest : IRequest<ZensaRo.Application.Models.Response<DeleteBankCheckResponse>>
    {
        /// <summary>
        /// Banka Cek Hesap Id
        /// </summary>
        [Required]
        [SwaggerSchema("Banka Cek Hesap Id (zorunlu)", Nullable = false)]
        public required int ID { get; set; }

        /// <summary>
        /// Silen Kullanıcı
        /// </summary>

        [SwaggerSchema("Silen Kullanıcı (zorunlu)", Nullable = false)]
        public string DeleteUser { get; set; }
    }
}
