/*
 * Carries the module name that the language handler filters by; both the Required attribute and
 * the required modifier demand it.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Language.GetLanguage {
  public class GetLanguageRequest : IRequest<Response<GetLanguageResponse>> {
    [Required]
    [SwaggerSchema("Modul alanına göre filtre verir.", Nullable = false)]
    public required string Module { get; set; }
  }
}
