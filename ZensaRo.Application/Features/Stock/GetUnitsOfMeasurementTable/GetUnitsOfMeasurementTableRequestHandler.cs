/*
 * Returns one unit of measure found by its code. Handle checks the Stok permission flag and asks
 * IStockRepository for the matching record. It treats a null result as not found and copies the
 * four unit fields into a UnitsOfMeasurementDto. Exceptions thrown here or by the repository all
 * become a Fail response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Features.Stock.GetUncountedStocks;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;

namespace ZensaRo.Application.Features.Stock.GetUnitsOfMeasurementTable;

public class GetUnitsOfMeasurementTableRequestHandler : IRequestHandler<GetUnitsOfMeasurementTableRequest, Response<GetUnitsOfMeasurementTableResponse>>
{
    private readonly UserPermissionService _permission;
    private readonly IStockRepository _stockRepository;

    public GetUnitsOfMeasurementTableRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IStockRepository stockRepository)
    {
        _permission = permission;
        _stockRepository = stockRepository;
    }

    public async Task<Response<GetUnitsOfMeasurementTableResponse>> Handle(GetUnitsOfMeasurementTableRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // This handler checks the Stok flag, while the warehouse handlers check Depo.
            if (!_permission.UserPermissions.Stok)
            {
                throw new ForbiddenException();
            }
            var unitsOfMeasurement = await _stockRepository.GetByUnitsOfMeasurementModelUnitCodeAsync(request.UnitCode);
            // A null return is the not-found case, and the exception thrown here ends in the
            // catch, so the caller gets Fail with the prefix and the not-found text.
            if (unitsOfMeasurement is null)
            {
                throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere Kayıt bulunamadı.");
            }
            // Only these four fields are copied, and any other DTO property keeps its default.
            var result = new GetUnitsOfMeasurementTableResponse()
            {
                Data = new UnitsOfMeasurementDto
                {
                    UnitCode = unitsOfMeasurement.BirimKodu,
                    GlobalUnitCode = unitsOfMeasurement.GlobalBirimKodu,
                    UnitName = unitsOfMeasurement.BirimAdi,
                    UnitID = unitsOfMeasurement.BirimID,
                }
            };
            return Response<GetUnitsOfMeasurementTableResponse>.SuccessResult(result);
        }
        catch (Exception ex)
        {
            return Response<GetUnitsOfMeasurementTableResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
