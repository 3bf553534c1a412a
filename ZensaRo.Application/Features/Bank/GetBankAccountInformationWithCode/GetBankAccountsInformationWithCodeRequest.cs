/*
 * Query message for looking up bank account information by account code, answered by
 * GetBankAccountsInformationWithCodeRequestHandler. AccountCode is mandatory twice over: the
 * required modifier enforces it at construction and [Required] during model validation.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Bank.GetBankAccountInformationWithCode
{
    public class GetBankAccountsInformationWithCodeRequest : IRequest<ZensaRo.Application.Models.Response<GetBankAccountsInformationWithCodeResponse>>
    {

        /// <summary>
        /// Hesap Kodu
        /// </summary>
        [Required]
        [SwaggerSchema("HesapKodu (zorunlu)", Nullable = false)]
        public required string AccountCode { get; set; }

    }
}
