/*
 * Request for all branches of one bank. The handler sends BankId to the procedure under the key
 * BankaID, with no branch filter.
 */
using ZensaRo.Application.Models;
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Bank.GetBankBranch;

public class GetBankBranchRequest : IRequest<Response<GetBankBranchResponse>>
{
    /// <summary>
    /// BankaID (zorunlu)
    /// </summary>
    [Required]
    [SwaggerSchema("BankaID (zorunlu)", Nullable = false)]
    public required int BankId { get; set; }
}
