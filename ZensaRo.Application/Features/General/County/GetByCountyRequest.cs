/*
 * Carries the district name used to look up district details. The required keyword makes object
 * initializers set it.
 */
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.General.County;

public class GetByCountyRequest : IRequest<Response<GetByCountyResponse>>
{

    [Required]
    [SwaggerSchema(Description = "IlceIsmi (zorunlu)", Nullable = false)]
    public required string DistrictName { get; set; }

}
