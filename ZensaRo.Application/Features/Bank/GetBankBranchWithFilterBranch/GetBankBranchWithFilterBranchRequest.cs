/*
 * Request that narrows the branch lookup to one bank and one branch code. Both values are sent to
 * the procedure, under BankaID and SubeKodu.
 */
using ZensaRo.Application.Models;
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Bank.GetBankBranchWithFilterBranch;

/// <summary>
/// Both properties are non-nullable required ints, so object initializers must set them, and 0
/// still satisfies [Required].
/// </summary>
public class GetBankBranchWithFilterBranchRequest : IRequest<Response<GetBankBranchWithFilterBranchResponse>>
{
    /// <summary>
    /// BankaID (zorunlu)
    /// </summary>
    [Required]
    [SwaggerSchema("BankaID (zorunlu)", Nullable = false)]
    public required int BankId { get; set; }

    /// <summary>
    /// SubeKodu (zorunlu)
    /// </summary>
    [Required]
    [SwaggerSchema("SubeKodu (zorunlu)", Nullable = false)]
    public required int BranchCode { get; set; }
}
