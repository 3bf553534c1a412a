/*
 * Produces a stock barcode. It checks the stock and stock-card save permissions, passes Barkod,
 * BarkodTipi and ID to p_StokBarkodUret, and returns the first scalar string as the barcode. A
 * procedure failure returns the repository's message. Permission failures and any other exception
 * are caught and returned with the Turkish unexpected-error prefix.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.Extensions.Caching.Memory;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Stock.CreateStockBarcode;

public class CreateStockBarcodeRequestHandler : IRequestHandler<CreateStockBarcodeRequest, Response<CreateStockBarcodeResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public CreateStockBarcodeRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }
    public async Task<Response<CreateStockBarcodeResponse>> Handle(CreateStockBarcodeRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // This is the same permission pair that stock-code generation checks.
            if (!_permission.UserPermissions.Stok) { throw new ForbiddenException(); }
            if (!_permission.UserPermissions.StokStokKartiKaydet) { throw new ForbiddenException(); }

            // The values reach the procedure without checks, because the matching validator
            // registers no rules, so an empty barcode is passed as it is.
            Dictionary<string, object?> parametersbarcode = new Dictionary<string, object?>()
            {
                { "Barkod",request.Barcode},
                { "BarkodTipi",request.BarcodeType},
                { "ID",request.ID}
            };

            var result = await _storedProcedureRepository.ExecuteScalarAsync<string>("p_StokBarkodUret", parametersbarcode);


            if (result.IsSuccess)
            {
                // If Data is empty, FirstOrDefault yields null and ToString throws
                // NullReferenceException, which ends in the catch as an unexpected error.
                var barkod = result.Data.FirstOrDefault().ToString();

                var response = new CreateStockBarcodeResponse
                {
                    Barcode = barkod
                };

                return Response<CreateStockBarcodeResponse>.SuccessResult(response);
            }

            // The procedure's error message is returned as the single error, without the
            // unexpected-error prefix.
            return Response<CreateStockBarcodeResponse>.Fail(new string[] { result.ErrorMessage });
        }
        catch (Exception ex)
        {
            return Response<CreateStockBarcodeResponse>.Fail(new string[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
        }
    }
}
