/*
 * Request for the electronic-transfer transactions of one account. The handler sends AccountId to
 * the procedure under the key HesapID.
 */
using ZensaRo.Application.Models;
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Bank.GetBankHEVTransactions;

public class GetBankHEVTransactionsRequest : IRequest<Response<GetBankHEVTransactionsResponse>>
{
    /// <summary>
    /// HesapID (zorunlu)
    /// </summary>
    [Required]
    [SwaggerSchema("HesapID (zorunlu)", Nullable = false)]
    public required int AccountId { get; set; }
}
