/*
 * Loads one stock item's prices through p_StokFiyatlariniGetir, passing the request's ID and Type,
 * and maps each row to a StockPriceDto. Only the StokStokFiyatListesi flag is checked. A null
 * result, null Data or zero rows throws the no-records exception, so an empty price list never
 * returns as success. That exception, a forbidden check and any query error all reach the catch
 * and become a failed Response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.Data.SqlClient;

namespace ZensaRo.Application.Features.Stock.GetStockPrices;

public class GetStockPricesRequestHandler : IRequestHandler<GetStockPricesRequest, Response<GetStockPricesResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public GetStockPricesRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IStockRepository stockRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }
    public async Task<Response<GetStockPricesResponse>> Handle(GetStockPricesRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (!_permission.UserPermissions.StokStokFiyatListesi)
            {
                throw new ForbiddenException();
            }
            // ID and Type go to the procedure exactly as received. Type is "A" unless the caller
            // set it.
            var parameters = new Dictionary<string, object>
            {
                { "ID", request.ID},
                { "Tip", request.Type}
            };

            var stockPrices = await _storedProcedureRepository.ExecuteQueryAsync<StokFiyatlar>("p_StokFiyatlariniGetir", parameters);

            // The three tests short-circuit left to right, so Data is read only when the result
            // exists, and Any runs only on a non-null sequence.
            if (stockPrices == null || stockPrices.Data == null || !stockPrices.Data.Any())
            {
                // This throw is caught below, so the client sees the prefix followed by this
                // Turkish message.
                throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
            }

            // CurrencyCode turns an empty DovizKod into null, so a blank currency and a missing
            // one look alike to the client. Every other field is copied unchanged.
            var getStockPricesDtoList = stockPrices.Data.Select(nextStock => new StockPriceDto
            {
                StockPriceID = nextStock.StokFiyatID,
                StockID = nextStock.StokID,
                OrderNo = nextStock.Sira,
                CurrencyCode = !string.IsNullOrEmpty(nextStock.DovizKod) ? nextStock.DovizKod : null,
                Price = nextStock.Fiyat,
                UnitCode = nextStock.BirimKodu,
                UnitName = nextStock.BirimAdi,
                Type = nextStock.Tip,
                SourceType = nextStock.KaynakTuru,
                ProfitMargin = nextStock.KarMarji,
                Total = nextStock.Tutar
            }).ToList();
            var result = new GetStockPricesResponse
            {
                Data = getStockPricesDtoList
            };

            return Response<GetStockPricesResponse>.SuccessResult(result);

        }
        catch (Exception ex)
        {
            // Forbidden, no-records and database failures all come out as the same kind of failed
            // Response and differ only in message text.
            return Response<GetStockPricesResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
        }
    }
}
