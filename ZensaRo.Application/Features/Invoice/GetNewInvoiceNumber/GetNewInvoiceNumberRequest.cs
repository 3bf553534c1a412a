/*
 * Produces the next document number for a document type. The handler checks invoice permission,
 * then calls p_fat_FaturaNoOlustur with an id of "-1" and the type code. It returns the first
 * string the procedure yields. The accepted codes are the two-letter ones listed on Type; "SF" is
 * used when the caller sends none. Like the other invoice handlers, it turns every exception into
 * a Fail response instead of letting it propagate.
 */
using System.ComponentModel.DataAnnotations;
using ZensaRo.Application.Exceptions;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Http.HttpResults;
using Newtonsoft.Json;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Features.Invoice.GetNewInvoiceNumber;

namespace ZensaRo.Application.Features.Invoice.GetNewInvoiceNumber;
public class GetNewInvoiceNumberRequest : IRequest<Response<GetNewInvoiceNumberResponse>>
{
    [SwaggerSchema(Nullable = false, Description = "ID")]
    public int? InvoiceId { get; set; } = -1;

    [SwaggerSchema(Nullable = true, Description = "TIP ( SatisFaturasi:SF - AlisFaturasi:AF - SatisIrsaliyesi:SI - AlisIrsaliyesi:AI - AlinanSiparis:MO - VerilenSiparis:SO - Talep:TL - Teklif:TK - AmbarGiris:AG - AmbarCikis:AC ) ")]
    public string Type { get; set; } = "SF";
}

public class GetNewInvoiceNumberRequestHandler : IRequestHandler<GetNewInvoiceNumberRequest, Response<GetNewInvoiceNumberResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;

    public GetNewInvoiceNumberRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<GetNewInvoiceNumberResponse>> Handle(GetNewInvoiceNumberRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (!_permission.UserPermissions.Fatura)
            {
                throw new ForbiddenException();
            }

            // @Id is always the string "-1". @TIP takes Type as sent, with no check against the
            // listed codes, so an unknown code goes straight to the procedure.
            Dictionary<string, object> parameters = new Dictionary<string, object>()
            {
                { "@Id", "-1"},
                { "@TIP", request.Type }
            };

            var resp =  await _storedProcedureRepository.ExecuteQueryAsync<string>("p_fat_FaturaNoOlustur", parameters);

            // FirstOrDefault yields null when the procedure returns no rows, and that null is
            // still sent back inside a success response. Rows after the first are ignored.
            string InvoiceNumber = resp.Data.FirstOrDefault();

            GetNewInvoiceNumberResponse getNewInvoiceNumberResponse = new GetNewInvoiceNumberResponse
            {
                InvoiceNumber = InvoiceNumber
            };

            return Response<GetNewInvoiceNumberResponse>.SuccessResult(getNewInvoiceNumberResponse);
        }
        catch (Exception ex)
        {
            // A permission failure also lands here and becomes a Fail response, so callers tell it
            // apart from a database error only by the message text.
            return Response<GetNewInvoiceNumberResponse>.Fail(new[] { "Beklenmedik bir hata oluştu: " + ex.Message });
        }
    }
}
public class GetNewInvoiceNumberRequestValidator : AbstractValidator<GetNewInvoiceNumberRequest>
{
    public GetNewInvoiceNumberRequestValidator()
    {

    }
}
#region Dcto
public class GetNewInvoiceNumberResponse
{
    public string InvoiceNumber { get; set; }
}
#endregion
