/*
 * MediatR request answered with a general settings response. It carries two optional group code
 * strings, and Swagger documents both as nullable.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System;

namespace ZensaRo.Application.Features.Settings.GeneralSettings;

public class GeneralSettingsRequest : IRequest<Response<GeneralSettingsResponse>>
{
    //GrupKodu1
    [SwaggerSchema("Grup Kodu 1.", Nullable = true)]
    public string? GroupCode1 { get; set; }

    //GrupKodu2
    [SwaggerSchema("Grup Kodu 2.", Nullable = true)]
    public string? GroupCode2 { get; set; }
}
