/*
 * Saves a unit of measurement through the "p_OlcuBirimiKaydet" stored procedure once the caller
 * holds two stock permissions, and turns the procedure's scalar result into the new unit id.
 * MediatR routes a CreateUnitofMeasurementRequest to Handle. Handle checks the
 * UserPermissionService flags, maps four request fields onto procedure parameters, calls
 * IStoredProcedureRepository and wraps the outcome in a Response. Handle never lets an exception
 * out: a repository failure keeps its own message, and any exception becomes a failure whose text
 * is appended.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.Data.SqlClient;

namespace ZensaRo.Application.Features.Stock.CreateUnitofMeasurement
{
    public class CreateUnitofMeasurementRequestHandler : IRequestHandler<CreateUnitofMeasurementRequest, Response<CreateUnitofMeasurementResponse>>
    {
        IStoredProcedureRepository _storedProcedureRepository;
        private readonly UserPermissionService _permission;

        public CreateUnitofMeasurementRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
        }


        public async Task<Response<CreateUnitofMeasurementResponse>> Handle(CreateUnitofMeasurementRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // Both flags must be true, and they are checked in this order. Because the throw
                // sits inside the try, the catch below turns it into a failed Response carrying
                // the exception's message.
                if (!_permission.UserPermissions.Stok)
                {
                    throw new ForbiddenException();
                }
                if (!_permission.UserPermissions.StokStokKartiKaydet)
                {
                    throw new ForbiddenException();
                }

                var parameters = new Dictionary<string, object>
                {
                    { "ID", request.UnitID},
                    { "OlcuBirimiKod", request.UnitCode },
                    { "OlcuBirimiIsim", request.UnitName },
                    { "GlobalBirimKodu", request.GlobalUnitCode}
                };

                var response = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_OlcuBirimiKaydet", parameters);

                if (response.IsSuccess)
                {
                    var resultValue = response.Data.FirstOrDefault();
                    // The decimal goes through its string form, so a scalar of 42 becomes "42" and
                    // then 42. Text that Convert.ToInt32 cannot parse as a whole number throws and
                    // ends in the catch.
                    var result = Convert.ToInt32(resultValue.ToString());
                    return Response<CreateUnitofMeasurementResponse>.SuccessResult(new CreateUnitofMeasurementResponse()
                    {
                        UnitId = result
                    });
                }
                else
                {
                    return Response<CreateUnitofMeasurementResponse>.Fail([response.ErrorMessage]);
                }
            }
            catch (Exception ex)
            {
                return Response<CreateUnitofMeasurementResponse>.Fail(["Beklenmedik bir hata oluştu: " + ex.Message]);
            }
        }
    }
}
