/*
 * Answers which document kind and subtypes apply to a given transaction type, for example Fatura
 * for SatisFaturasi. The handler checks invoice permission and picks at most one kind from the
 * paired transaction names. For the two invoice transactions only, it then appends ten subtype
 * names. The result is built in code with no database call. The subtype names are the same ones
 * the Types filter of the invoice list request describes.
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
using ZensaRo.Application.Features.Invoice.GetInvoiceTypes;

namespace ZensaRo.Application.Features.Invoice.GetInvoiceTypes;
public class GetInvoiceTypesRequest : IRequest<Response<GetInvoiceTypesResponse>>
{
    [Required]
    [SwaggerSchema(Nullable = false, Description = "Fatura Islem Tipi ")]
    public required string InvoiceTransactionTypes { get; set; }
}

public class GetInvoiceTypesRequestHandler : IRequestHandler<GetInvoiceTypesRequest, Response<GetInvoiceTypesResponse>>
{
    private readonly UserPermissionService _permission;

    public GetInvoiceTypesRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, Domain.Repositories.IInvoiceRepository invoiceRepository)
    {
        _permission = permission;
    }

    public async Task<Response<GetInvoiceTypesResponse>> Handle(GetInvoiceTypesRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (!_permission.UserPermissions.Fatura)
            {
                throw new ForbiddenException();
            }

            List<string> invoiceTypes = new List<string>();

            // Comparisons use string ==, which is ordinal and case-sensitive, so "satisfaturasi"
            // matches nothing. A value that matches no branch leaves the list empty and still
            // returns success. That includes DepoTransferi, Masraf and the aggregate names from
            // the transaction-type list.
            if (request.InvoiceTransactionTypes == "AlisIrsaliyesi" || request.InvoiceTransactionTypes == "SatisIrsaliyesi")
            {
                // Spelled with the Turkish dotted capital İ. Ordinal comparisons treat that as a
                // different character from a plain I.
                invoiceTypes.Add("İrsaliye");
            }
            else if (request.InvoiceTransactionTypes == "AlisFaturasi" || request.InvoiceTransactionTypes == "SatisFaturasi")
            {
                invoiceTypes.Add("Fatura");
            }
            else if (request.InvoiceTransactionTypes == "AlinanSiparis" || request.InvoiceTransactionTypes == "VerilenSiparis")
            {
                invoiceTypes.Add("Siparis");
            }
            else if (request.InvoiceTransactionTypes == "AmbarGiris" || request.InvoiceTransactionTypes == "AmbarCikis")
            {
                invoiceTypes.Add("AmbarGirisCikis");
            }
            else if (request.InvoiceTransactionTypes == "Talep" || request.InvoiceTransactionTypes == "Teklif")
            {
                invoiceTypes.Add("TalepTeklif");
            }



            // Runs after the first chain. For AlisFaturasi or SatisFaturasi the result is Fatura
            // followed by these ten entries, eleven in all, in this fixed order. Every other input
            // gets no subtypes.
            if (request.InvoiceTransactionTypes == "AlisFaturasi" || request.InvoiceTransactionTypes == "SatisFaturasi")
            {
                invoiceTypes.Add("İade");
                invoiceTypes.Add("Tevkifat");
                invoiceTypes.Add("İstisna");
                invoiceTypes.Add("İhraçKayıtlı");
                invoiceTypes.Add("SGK");
                invoiceTypes.Add("Konsinye");
                invoiceTypes.Add("Proforma");
                invoiceTypes.Add("HızlıSatış");
                invoiceTypes.Add("Restaurant");
                invoiceTypes.Add("Tevkifatİade");
            }



            GetInvoiceTypesResponse getInvoiceTypesResponse = new GetInvoiceTypesResponse
            {
                InvoiceTypes = invoiceTypes
            };

            return Response<GetInvoiceTypesResponse>.SuccessResult(getInvoiceTypesResponse);
        }
        catch (Exception ex)
        {
            return Response<GetInvoiceTypesResponse>.Fail(new[] { "Beklenmedik bir hata oluştu: " + ex.Message });
        }
    }
}
public class GetInvoiceTypesRequestValidator : AbstractValidator<GetInvoiceTypesRequest>
{
    public GetInvoiceTypesRequestValidator()
    {

    }
}
#region Dcto
public class GetInvoiceTypesResponse
{
    public List<string> InvoiceTypes { get; set; }
}
#endregion
