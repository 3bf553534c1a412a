/*
 * Carries the type whose group codes are listed. The handler sends it to the stored procedure as
 * the Tur parameter.
 */
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.General.GetGroupCodes;

public class GetGroupCodesRequest : IRequest<Response<GetGroupCodesResponse>>
{
    [Required]
    [SwaggerSchema(Description = "Tur (zorunlu)", Nullable = false)]
    public required string Type { get; set; }
}
