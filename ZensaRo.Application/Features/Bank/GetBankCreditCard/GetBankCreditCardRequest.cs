/*
 * Request for credit-card data by card identifier. The handler passes CreditCardId to the
 * procedure under the key ID as its only parameter.
 */
using ZensaRo.Application.Models;
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Bank.GetBankCreditCard;

public class GetBankCreditCardRequest : IRequest<Response<GetBankCreditCardResponse>>
{
    /// <summary>
    /// ID kullanılır
    /// </summary>
    [Required]
    [SwaggerSchema("ID (zorunlu)", Nullable = false)]
    public required int CreditCardId { get; set; }
}
