/*
 * Delete command for one bank POS account, answered by DeleteBankPOSRequestHandler with a
 * Response<DeleteBankPOSResponse>. ID identifies the account and is mandatory through both the
 * required modifier and [Required].
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Bank.DeleteBankPOS
{
    public class DeleteBankPOSRequest : IRequest<ZensaRo.Application.Models.Response<DeleteBankPOSResponse>>
    {
        /// <summary>
        /// Banka POS Hesap Id
        /// </summary>
        [Required]
        [SwaggerSchema("Banka POS Hesap Id (zorunlu)", Nullable = false)]
        public required int ID { get; set; }

        /// <summary>
        /// Silen Kullanıcı
        /// </summary>

        [SwaggerSchema("Silen Kullanıcı (zorunlu)", Nullable = false)]
        public string DeleteUser { get; set; }
    }
}
