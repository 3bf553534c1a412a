/*
 * Carries the module name whose required form fields are looked up. The handler passes it on as
 * the stored procedure's Modul parameter.
 */
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.General.GetRequiredFields;

public class GetRequiredFieldsRequest : IRequest<Response<GetRequiredFieldsResponse>>
{

    [Required]
    [SwaggerSchema(Description = "Modul (zorunlu)", Nullable = false)]
    public required string Module { get; set; }

}
