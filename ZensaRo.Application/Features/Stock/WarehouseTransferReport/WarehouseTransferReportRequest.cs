/*
 * Carries the optional filters for a warehouse transfer report query. It is sent through MediatR
 * and answered with a Response wrapping WarehouseTransferReportResponse. The handler copies each
 * property unchanged into a stored-procedure parameter of the same name.
 */
using MediatR;
using System;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.WarehouseTransferReport;

public class WarehouseTransferReportRequest : IRequest<Response<WarehouseTransferReportResponse>>
{[Swashbuckle.AspNetCore.Annotations.SwaggerSchema("DocumentNo")]
    public string? DocumentNo { get; set; }
/// <summary>
/// Described in the schema as the start and end of a date range. How the two bounds are applied is
/// left to the stored procedure.
/// </summary>
[Swashbuckle.AspNetCore.Annotations.SwaggerSchema("Start date")]
    public DateTime? Date { get; set; }
[Swashbuckle.AspNetCore.Annotations.SwaggerSchema("End Date")]
    public DateTime? Date2 { get; set; }
[Swashbuckle.AspNetCore.Annotations.SwaggerSchema("Type")]
    public string? Type { get; set; }
[Swashbuckle.AspNetCore.Annotations.SwaggerSchema("CurrentCode")]
    public string? CurrentCode { get; set; }
[Swashbuckle.AspNetCore.Annotations.SwaggerSchema("CurrentName")]
    public string? CurrentName { get; set; }
[Swashbuckle.AspNetCore.Annotations.SwaggerSchema("Status")]
    public string? Status { get; set; }
/// <summary>
/// Like Date and Date2, this is a pair of bounds, here for the registration date, and both are
/// passed through untouched.
/// </summary>
[Swashbuckle.AspNetCore.Annotations.SwaggerSchema("DateOfRegistration")]
    public DateTime? DateOfRegistration { get; set; }
[Swashbuckle.AspNetCore.Annotations.SwaggerSchema("DateOfRegistration2")]
    public DateTime? DateOfRegistration2 { get; set; }
[Swashbuckle.AspNetCore.Annotations.SwaggerSchema("RegisteredUser")]
    public string? RegisteredUser { get; set; }
[Swashbuckle.AspNetCore.Annotations.SwaggerSchema("EditedUser")]
    public string? EditedUser { get; set; }
/// <summary>
/// The six group code filters are separate parameters, so a caller can filter on any subset of
/// them.
/// </summary>
[Swashbuckle.AspNetCore.Annotations.SwaggerSchema("CurrentGroupCode")]
    public string? CurrentGroupCode { get; set; }
[Swashbuckle.AspNetCore.Annotations.SwaggerSchema("CurrentGroupCode2")]
    public string? CurrentGroupCode2 { get; set; }
[Swashbuckle.AspNetCore.Annotations.SwaggerSchema("CurrentGroupCode3")]
    public string? CurrentGroupCode3 { get; set; }
[Swashbuckle.AspNetCore.Annotations.SwaggerSchema("CurrentGroupCode4")]
    public string? CurrentGroupCode4 { get; set; }
[Swashbuckle.AspNetCore.Annotations.SwaggerSchema("CurrentGroupCode5")]
    public string? CurrentGroupCode5 { get; set; }
[Swashbuckle.AspNetCore.Annotations.SwaggerSchema("CurrentGroupCode6")]
    public string? CurrentGroupCode6 { get; set; }
/// <summary>
/// Defaults to false when the property is omitted, but because it is nullable a client can send an
/// explicit null, which replaces the default and is forwarded as null.
/// </summary>
[Swashbuckle.AspNetCore.Annotations.SwaggerSchema("DeletedReport")]
    public bool? DeletedReport { get; set; } = false;
/// <summary>
/// Non-nullable, so an omitted value binds as false.
/// </summary>
[Swashbuckle.AspNetCore.Annotations.SwaggerSchema("Details")]
    public bool Details { get; set; }
}
