/*
 * Carries the module name that the parameter handler filters by; both the Required attribute and
 * the required modifier demand it.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Parameter {
  public class GetParameterRequest : IRequest<Response<GetParameterResponse>> {
    [Required]
    [SwaggerSchema("Modul alanına göre filtre verir.", Nullable = false)]
    public required string Modul { get; set; }

  }
}
