/*
 * Carries the code sent as the DovizKod parameter; both [Required] and the required modifier make
 * callers set it.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Currency.GetCurrencyWithCode;

public class GetCurrencyWithCodeRequest : IRequest<Response<GetCurrencyWithCodeResponse>>
{
    [Required]
    [SwaggerSchema("DovizKod ", Nullable = false)]
    public required string CurrencyCode { get; set; } = "";
}
