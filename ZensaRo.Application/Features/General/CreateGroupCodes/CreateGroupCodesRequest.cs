/*
 * Carries the fields for a new group code. The handler checks Type and GroupCode together for an
 * existing record before saving.
 */
using ZensaRo.Application.Models.General.Dtos;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.General.CreateGroupCodes;

public class CreateGroupCodesRequest : IRequest<Response<CreateGroupCodesResponse>>
{
    /// <summary>
    /// The -1 default is sent unchanged as the save procedure's ID parameter.
    /// </summary>
    [SwaggerSchema(Description = "ID (default: -1)")]
    public int ID { get; set; } = -1;

    [SwaggerSchema(Description = "Tur")]
    public string Type { get; set; } = string.Empty;

    [SwaggerSchema(Description = "GrupKod")]
    public string GroupCode { get; set; } = string.Empty;

    [SwaggerSchema(Description = "GrupIsim")]
    public string GroupName { get; set; } = string.Empty;

    [SwaggerSchema(Description = "KayitYapanKullanici")]
    public string CreatedByUser { get; set; } = string.Empty;
}
