/*
 * Marks an existing invoice as issued. The handler checks the user's invoice permission, calls the
 * p_fat_FaturasiKesilmis stored procedure with the given id, and echoes that id back in a success
 * response. Any exception on that path, the permission failure included, becomes a Fail response:
 * a Turkish prefix followed by the exception message.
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
using ZensaRo.Application.Features.Invoice.GetInvoiceIssued;

namespace ZensaRo.Application.Features.Invoice.GetInvoiceIssued;
public class InvoiceIssuedRequest : IRequest<Response<InvoiceIssuedResponse>>
{
    [Required]
    [SwaggerSchema(Nullable = false, Description = "Fatura ID")]
    public required int InvoiceId { get; set; }
}

public class InvoiceIssuedRequestHandler : IRequestHandler<InvoiceIssuedRequest, Response<InvoiceIssuedResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;

    public InvoiceIssuedRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<InvoiceIssuedResponse>> Handle(InvoiceIssuedRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // The throw sits inside the try, so the catch below handles the ForbiddenException. It
            // reaches the caller as a Fail response carrying its message, not as an exception.
            if (!_permission.UserPermissions.Fatura)
            {
                throw new ForbiddenException();
            }


            Dictionary<string, object> parameters = new Dictionary<string, object>()
            {
                { "@FaturaID", request.InvoiceId}
            };
            // The rows the procedure returns are not read. Success is reported whenever the call
            // completes without throwing.
            await _storedProcedureRepository.ExecuteQueryAsync<string>("p_fat_FaturasiKesilmis", parameters);


            // The id comes from the request, not from the database.
            InvoiceIssuedResponse invoiceIssuedResponse = new InvoiceIssuedResponse
            {
                InvoiceId = request.InvoiceId
            };
            return Response<InvoiceIssuedResponse>.SuccessResult(invoiceIssuedResponse);
        }
        catch (Exception ex)
        {
            return Response<InvoiceIssuedResponse>.Fail(new[] { "Beklenmedik bir hata oluştu: " + ex.Message });
        }
    }
}
public class InvoiceIssuedRequestValidator : AbstractValidator<InvoiceIssuedRequest>
{
    public InvoiceIssuedRequestValidator()
    {

    }
}
#region Dcto
public class InvoiceIssuedResponse
{
    public int InvoiceId { get; set; }
}
#endregion
