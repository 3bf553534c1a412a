/*
 * Delete command for one bank credit card account, answered by DeleteBankCreditCardRequestHandler
 * with a Response<DeleteBankCreditCardResponse>. ID identifies the account and must be present,
 * enforced by the required modifier at construction and by [Required] during model validation.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Bank.DeleteBankCreditCard
{
    public class DeleteBankCreditCardRequest : IRequest<ZensaRo.Application.Models.Response<DeleteBankCreditCardResponse>>
    {
        /// <summary>
        /// Banka Credit Card Hesap Id
        /// </summary>
        [Required]
        [SwaggerSchema("Banka Credit Card Hesap Id (zorunlu)", Nullable = false)]
        public required int ID { get; set; }

        /// <summary>
        /// Silen Kullanıcı
        /// </summary>

        [SwaggerSchema("Silen Kullanıcı (zorunlu)", Nullable = false)]
        public string DeleteUser { get; set; }
    }
}
