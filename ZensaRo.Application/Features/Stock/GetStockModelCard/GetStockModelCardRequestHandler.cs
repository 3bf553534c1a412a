/*
 * Loads every stock row tied to a main stock id (the model card) and maps each to a StockDto with
 * its id, name, barcode, code and three prices. MediatR resolves the handler for a
 * GetStockModelCardRequest, and the repository does the lookup. The projection then copies fields
 * one to one. Any exception is caught and returned as a failed Response whose message carries the
 * exception text.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Http;
using Swashbuckle.AspNetCore.Annotations;
using static Swashbuckle.AspNetCore.Annotations.SwaggerTagAttribute;
using Schema = System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Application.Features.Stock.GetStockModelCard
{
    public class GetStockModelCardRequestHandler : IRequestHandler<GetStockModelCardRequest, Response<GetStockModelCardResponse>>
    {
        private readonly UserPermissionService permission;
        private readonly IStockRepository stockRepository;
        public GetStockModelCardRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IStockRepository stockRepository)
        {
            this.permission = permission;
            this.stockRepository = stockRepository;
        }

        public async Task<Response<GetStockModelCardResponse>> Handle(GetStockModelCardRequest request, CancellationToken cancellationToken)
        {
            try
            {

                // Both the general stock flag and the view-stock-card flag must be set. The
                // ForbiddenException never leaves this method: the catch below turns it into a
                // failed Response.
                if (!permission.UserPermissions.Stok) { throw new ForbiddenException(); }
                if (!permission.UserPermissions.StokStokKartiGor) { throw new ForbiddenException(); }

                // An empty list is not an error here, and the response then carries an empty Data
                // list.
                List<Stoklar> data = await stockRepository.GetByStockModelCardIdAsync(request.MainStockId);

                GetStockModelCardResponse response = new GetStockModelCardResponse
                {
                    Data = data.Select(x => new StockDto
                    {
                        StockID = x.StokID,
                        StockName = x.StokIsim,
                        StockInfo = x.StokIsim,
                        Barcode = x.Barkod,
                        SalesPrice1 = x.SatisFiyat1,
                        SalesPrice2 = x.SatisFiyat2,
                        PurchasePrice1 = x.AlisFiyat1,
                        StockCode = x.StokKod
                    }).ToList()
                };
                return Response<GetStockModelCardResponse>.SuccessResult(response);
            }
            catch (Exception ex)
            {
                return Response<GetStockModelCardResponse>.Fail(new string[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
            }
        }
    }
}
