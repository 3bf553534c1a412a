/*
 * Returns the fixed list of transaction types a client can choose from, after an invoice
 * permission check. The list is built in code on every call; it is not read from storage or
 * filtered by user. Its names match those the fatTru description of the invoice list request
 * gives. The paired names are the values GetInvoiceTypesRequestHandler turns into a document kind.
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
using ZensaRo.Application.Features.Invoice.GetInvoiceTransactionTypes;

namespace ZensaRo.Application.Features.Invoice.GetInvoiceTransactionTypes;

/// <summary>
/// Carries no fields. It exists only so MediatR can route the call to the handler below.
/// </summary>
public class GetInvoiceTransactionTypesRequest : IRequest<Response<GetInvoiceTransactionTypesResponse>>
{
}

public class GetInvoiceTransactionTypesRequestHandler : IRequestHandler<GetInvoiceTransactionTypesRequest, Response<GetInvoiceTransactionTypesResponse>>
{
    private readonly UserPermissionService _permission;

    public GetInvoiceTransactionTypesRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, Domain.Repositories.IInvoiceRepository invoiceRepository)
    {
        _permission = permission;
    }

    public async Task<Response<GetInvoiceTransactionTypesResponse>> Handle(GetInvoiceTransactionTypesRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (!_permission.UserPermissions.Fatura)
            {
                throw new ForbiddenException();
            }

            // Ana fatura işlem tipleri
            List<string> invoiceTransactionTypes = new List<string>();

            // The order here is the order clients receive. Only the paired entries produce a kind
            // in GetInvoiceTypesRequestHandler: SatisFaturasi through VerilenSiparis, Talep,
            // Teklif, AmbarGiris and AmbarCikis. The other seven, from Fatura to Masraf, produce
            // an empty list there.
            invoiceTransactionTypes.AddRange(new[] {
                "SatisFaturasi", "AlisFaturasi"
                , "SatisIrsaliyesi", "AlisIrsaliyesi"
                , "AlinanSiparis", "VerilenSiparis"
                , "Fatura"
                ,"Irsaliye", "Siparis"
                , "Talep", "Teklif"
                , "TalepTeklifListesi"
                , "AmbarGiris", "AmbarCikis"
                , "AmbarGirisCikis"
                , "DepoTransferi", "Masraf"
            });

            GetInvoiceTransactionTypesResponse getInvoiceTransactionTypesResponse = new GetInvoiceTransactionTypesResponse
            {
                InvoiceTransactionTypes = invoiceTransactionTypes
            };

            return Response<GetInvoiceTransactionTypesResponse>.SuccessResult(getInvoiceTransactionTypesResponse);
        }
        catch (Exception ex)
        {
            return Response<GetInvoiceTransactionTypesResponse>.Fail(new[] { "Beklenmedik bir hata oluştu: " + ex.Message });
        }
    }
}
public class GetInvoiceTransactionTypesRequestValidator : AbstractValidator<GetInvoiceTransactionTypesRequest>
{
    public GetInvoiceTransactionTypesRequestValidator()
    {

    }
}
#region Dcto
public class GetInvoiceTransactionTypesResponse
{
    public List<string> InvoiceTransactionTypes { get; set; }
}
#endregion
