/*
 * Filter input for a report across all document kinds. Every string and date filter is nullable
 * and left unset when omitted. Details and DeletedReport are switches that start as false.
 */
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.Invoice.GetAllDocumentReport;

public class GetAllDocumentReportRequest : IRequest<Response<GetAllDocumentReportResponse>>
{
    [SwaggerSchema("DocumentNo")]
    public string? DocumentNo { get; set; }
    /// <summary>
    /// Date and Date2 are the start and end of the document date range, per their schemas.
    /// </summary>
    [SwaggerSchema("Start date")]
    public DateTime? Date { get; set; }
    [SwaggerSchema("End Date")]
    public DateTime? Date2 { get; set; }
    /// <summary>
    /// Gentre takes one of the short kind codes listed in its schema, such as SF or AI. It is a
    /// free string, so nothing here rejects other codes.
    /// </summary>
    [SwaggerSchema("Gentre ( AF (Alış Faturası) - SF (Satış Faturası) - F (Fatura) - İ (İade) - P (Proforma) - K (Konsinye) - H (Hızlı Satış) - R (Restaurant) - V (Tevkifat) - N (İstisna) - Ç (İhraç Kayıtlı) - AI (Alış İrsaliyesi) - SI (Satış İrsaliyesi) - MO (Alınan Sipariş) - SO (Verilen Sipariş) - TL (Talep) - TK (Teklif) - MF (Masraf) - AG (Ambar Giriş) - AC (Ambar Çıkış) - DT (Depo Transferi) )")]
    public string? Gentre { get; set; }
    [SwaggerSchema("Type")]
    public string? Type { get; set; }
    [SwaggerSchema("CurrentCode")]
    public string? CurrentCode { get; set; }
    [SwaggerSchema("CurrentName")]
    public string? CurrentName { get; set; }
    [SwaggerSchema("Status")]
    public string? Status { get; set; }
    /// <summary>
    /// DateOfRegistration and DateOfRegistration2 are a pair of optional registration dates, each
    /// nullable on its own.
    /// </summary>
    [SwaggerSchema("DateOfRegistration")]
    public DateTime? DateOfRegistration { get; set; }
    [SwaggerSchema("DateOfRegistration2")]
    public DateTime? DateOfRegistration2 { get; set; }
    [SwaggerSchema("RegisteredUser")]
    public string? RegisteredUser { get; set; }
    [SwaggerSchema("EditedUser")]
    public string? EditedUser { get; set; }
    /// <summary>
    /// CurrentGroupCode to CurrentGroupCode6 are single optional strings, unlike the integer lists
    /// used by the bulk delivery list request.
    /// </summary>
    [SwaggerSchema("CurrentGroupCode")]
    public string? CurrentGroupCode { get; set; }
    [SwaggerSchema("CurrentGroupCode2")]
    public string? CurrentGroupCode2 { get; set; }
    [SwaggerSchema("CurrentGroupCode3")]
    public string? CurrentGroupCode3 { get; set; }
    [SwaggerSchema("CurrentGroupCode4")]
    public string? CurrentGroupCode4 { get; set; }
    [SwaggerSchema("CurrentGroupCode5")]
    public string? CurrentGroupCode5 { get; set; }
    [SwaggerSchema("CurrentGroupCode6")]
    public string? CurrentGroupCode6 { get; set; }
    /// <summary>
    /// Details is a plain bool, so an omitted value arrives as false.
    /// </summary>
    [SwaggerSchema("Details")]
    public bool Details { get; set; }
    /// <summary>
    /// DeletedReport is nullable but starts as false, so it is null only when a client sends null
    /// explicitly.
    /// </summary>
    [SwaggerSchema("DeletedReport")]
    public bool? DeletedReport { get; set; } = false;


}
