/*
 * Fetches one unit of measure for a stock by unit code. After the stock permission check, the
 * stock repository looks the unit up by code and stock ID, and the single entity it returns is
 * mapped to a StockUnitDto. A null result raises not found, and every error comes back as a
 * failure response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;


namespace ZensaRo.Application.Features.Stock.GetStockUnitTable;

public class GetStockUnitTableRequestHandler : IRequestHandler<GetStockUnitTableRequest, Models.Response<GetStockUnitTableResponse>>
{
    private readonly UserPermissionService _permission;
    private readonly IStockRepository _stockRepo;
    public GetStockUnitTableRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IStockRepository stockRepository)
    {
        _permission = permission;
        _stockRepo = stockRepository;
    }

    public async Task<Models.Response<GetStockUnitTableResponse>> Handle(GetStockUnitTableRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (_permission.UserPermissions.Stok == false)
            {
                throw new ForbiddenException();
            }

            // StockID defaults to -1 when omitted, and -1 is passed to the repository as is. A
            // StockID sent explicitly as null makes .Value throw, which the catch returns as a
            // failure.
            var stockUnits = await _stockRepo.GetByStockUnitModelUnitCodeAsync(request.UnitCode, request.StockID.Value);

            // Only a null check is needed, because the repository returns one entity or null,
            // never a list.
            if (stockUnits is null)
            {
                throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere Kayıt bulunamadı.");
            }

            // Missing numerator, denominator and size values become 0, as in the unit list
            // mapping.
            return Models.Response<GetStockUnitTableResponse>.SuccessResult(new()
            {
                Data = new StockUnitDto
                {
                    StockUnitID = stockUnits.StokBirimID,
                    StockID = stockUnits.StokID,
                    UnitCode = stockUnits.BirimKodu,
                    UnitName = stockUnits.BirimKodu,
                    Numerator = stockUnits.Pay is not null ? stockUnits.Pay.Value : 0,
                    Denominator = stockUnits.Payda is not null ? stockUnits.Payda.Value : 0,
                    Barcode = stockUnits.Barkod,
                    Width = stockUnits.En is not null ? stockUnits.En.Value : 0,
                    Length = stockUnits.Boy is not null ? stockUnits.Boy.Value : 0,
                    Height = stockUnits.Yukseklik is not null ? stockUnits.Yukseklik.Value : 0,
                    Weight = stockUnits.Agirlik is not null ? stockUnits.Agirlik.Value : 0,
                }
            });
        }
        catch (System.Exception ex)
        {
            return Models.Response<GetStockUnitTableResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
        }
    }
}
