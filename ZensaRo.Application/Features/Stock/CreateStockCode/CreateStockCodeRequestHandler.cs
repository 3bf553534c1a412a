/*
 * Produces a new stock code. It checks two stock permissions, calls the p_StokKoduOlustur stored
 * procedure and wraps the first scalar string it returns in a response. A missing permission
 * throws ForbiddenException. The surrounding catch turns that, like any other exception, into a
 * failed response with the Turkish unexpected-error prefix. A procedure failure instead returns
 * the repository's own error message.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Stock.CreateStockCode;

public class CreateStockCodeRequestHandler : IRequestHandler<CreateStockCodeRequest, Response<CreateStockCodeResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public CreateStockCodeRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IInvoiceRepository invoiceRepository) {
        _storedProcedureRepository= storedProcedureRepository;
        _permission = permission;
    }
    public async Task<Response<CreateStockCodeResponse>> Handle(CreateStockCodeRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Both the general stock right and the stock-card save right are needed, and either
            // one missing stops the request before the database is reached.
            if (!_permission.UserPermissions.Stok) { throw new ForbiddenException(); }
            if (!_permission.UserPermissions.StokStokKartiKaydet) { throw new ForbiddenException(); }
            // The procedure receives a single parameter, TIP, the requested Type.
            Dictionary<string, object?> parametersbarcode = new Dictionary<string, object?>()
            {
                { "TIP",request.Type},
            };

            var result = await _storedProcedureRepository.ExecuteScalarAsync<string>("p_StokKoduOlustur", parametersbarcode);


            if (result.IsSuccess)
            {
                // Only the first scalar is used. If Data is empty, FirstOrDefault yields null and
                // ToString throws NullReferenceException, which the catch reports as an unexpected
                // error.
                var barkod = result.Data.FirstOrDefault().ToString();

                var response = new CreateStockCodeResponse
                {
                    StockCode = barkod
                };

                return Response<CreateStockCodeResponse>.SuccessResult(response);
            }

            // The repository's message becomes the only error, with no unexpected-error prefix.
            return Response<CreateStockCodeResponse>.Fail(new string[] { result.ErrorMessage });
        }
        catch (Exception ex)
        {
            return Response<CreateStockCodeResponse>.Fail(new string[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
        }
    }
}
