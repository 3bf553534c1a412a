/*
 * Returns every unit of measure as a list of UnitsOfMeasurementDto. Handle checks the Stok
 * permission flag, then runs the stored procedure p_OlcuBirimleri with no parameters through
 * IStoredProcedureRepository. It maps each returned OlcuBirimleri row to a DTO. Any exception, the
 * permission one included, becomes a Fail response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Stock.GetUnitsOfMeasurement;

public class GetUnitsOfMeasurementRequestHandler : IRequestHandler<GetUnitsOfMeasurementRequest, Response<GetUnitsOfMeasurementResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public GetUnitsOfMeasurementRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<GetUnitsOfMeasurementResponse>> Handle(GetUnitsOfMeasurementRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (!_permission.UserPermissions.Stok)
            {
                throw new ForbiddenException();
            }
            // No parameters are passed, so nothing in the request filters the result.
            var GetUnitsOfMeasurement = await _storedProcedureRepository.ExecuteQueryAsync<OlcuBirimleri>("p_OlcuBirimleri", null);
            // An empty result gives an empty Data list, not a not-found error. If Data were null,
            // Select would throw and the catch would return Fail.
            var response = GetUnitsOfMeasurement.Data
                .Select(x => new UnitsOfMeasurementDto()
                {
                    UnitID = x.BirimID,
                    UnitName = x.BirimAdi,
                    UnitCode = x.BirimKodu,
                    GlobalUnitCode = x.GlobalBirimKodu
                }).ToList();
            var result = new GetUnitsOfMeasurementResponse()
            {
                Data = response
            };
            return Response<GetUnitsOfMeasurementResponse>.SuccessResult(result);
        }
        catch (Exception ex)
        {
            return Response<GetUnitsOfMeasurementResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
