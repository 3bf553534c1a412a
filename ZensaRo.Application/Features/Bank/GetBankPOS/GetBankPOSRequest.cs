/*
 * Request for virtual-POS terminal data, keyed by a single POS identifier that the handler sends
 * to the procedure as its ID parameter.
 */
using ZensaRo.Application.Models;
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Bank.GetBankPOS;

public class GetBankPOSRequest : IRequest<Response<GetBankPOSResponse>>
{
    /// <summary>
    /// ID (zorunlu)
    /// </summary>
    [Required]
    [SwaggerSchema("ID (zorunlu)", Nullable = false)]
    public required int POSID { get; set; }
}
