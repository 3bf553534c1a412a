/*
 * Lists the units of measure of one stock item. After the stock permission check, it runs the
 * p_StokBirimGetir stored procedure with the stock ID, maps every returned StokBirim row to a
 * StockUnitDto and returns the list. A missing or empty result is treated as not found. Every
 * thrown error becomes a failure response in the catch.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;

namespace ZensaRo.Application.Features.Stock.GetStockUnit;

public class GetStockUnitRequestHandler : IRequestHandler<GetStockUnitRequest, Models.Response<GetStockUnitResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public GetStockUnitRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IStockRepository stockRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Models.Response<GetStockUnitResponse>> Handle(GetStockUnitRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (_permission.UserPermissions.Stok == false)
            {
                throw new ForbiddenException();
            }

            // The single key ID carries the stock ID given in the request, unchanged.
            Dictionary<string, object?> parameters = new()
            {
                ["ID"] = request.ID
            };

            var response = await _storedProcedureRepository.ExecuteQueryAsync<StokBirim>("p_StokBirimGetir", parameters);

            // A null response, null data or zero rows all count as not found, so a successful
            // response always holds at least one unit.
            if (response == null || response.Data == null || !response.Data.Any())
            {
                throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
            }

            // Nullable ratio and size columns fall back to 0. For example, a row with Pay null and
            // Payda 12 yields Numerator 0 and Denominator 12. ToList runs the projection once,
            // here.
            var mappedData = response.Data.Select(nextStock => new StockUnitDto
            {
                StockUnitID = nextStock.StokBirimID,
                StockID = nextStock.StokID,
                UnitCode = nextStock.BirimKodu,
                UnitName = nextStock.BirimKodu,
                Numerator = nextStock.Pay is not null ? nextStock.Pay.Value : 0,
                Denominator = nextStock.Payda is not null ? nextStock.Payda.Value : 0,
                Barcode = nextStock.Barkod,
                Width = nextStock.En is not null ? nextStock.En.Value : 0,
                Length = nextStock.Boy is not null ? nextStock.Boy.Value : 0,
                Height = nextStock.Yukseklik is not null ? nextStock.Yukseklik.Value : 0,
                Weight = nextStock.Agirlik is not null ? nextStock.Agirlik.Value : 0,
            }).ToList();

            return Models.Response<GetStockUnitResponse>.SuccessResult(new()
            {
                Data = mappedData
            });
        }
        catch (System.Exception ex)
        {
            return Models.Response<GetStockUnitResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
        }
    }
}
