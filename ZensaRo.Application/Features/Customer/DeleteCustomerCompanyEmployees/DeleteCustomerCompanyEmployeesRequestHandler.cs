/*
 * Deletes one customer company employee record through the p_CariFirmaCalisaniSil stored
 * procedure. Handle runs in a fixed order. First it checks the CariKartSil permission, then it
 * packs the request ID into the "ID" parameter, then it calls ExecuteNonQueryAsync on the
 * repository. The result's IsSuccess decides between a success response that echoes the ID and a
 * Fail response with the repository's ErrorMessage. Every exception raised in that sequence, the
 * ForbiddenException included, is caught and returned as a Fail response rather than thrown.
 */
using MediatR;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Application.Exceptions;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerCompanyEmployees;

public class DeleteCustomerCompanyEmployeesRequestHandler : IRequestHandler<DeleteCustomerCompanyEmployeesRequest, Response<DeleteCustomerCompanyEmployeesResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public DeleteCustomerCompanyEmployeesRequestHandler(
        IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<DeleteCustomerCompanyEmployeesResponse>> Handle(
        DeleteCustomerCompanyEmployeesRequest request,
        CancellationToken cancellationToken)
    {
        try
        {
            // The permission is read before any database call, so a user without CariKartSil never
            // reaches the procedure.
            if (!_permission.UserPermissions.CariKartSil)
                throw new ForbiddenException();

            // Stored procedure için parametreleri hazırla
            var parameters = new Dictionary<string, object>
            {

                  { "ID", request.ID }



            };

            // Stored procedure'ü çağır
            var result = await _storedProcedureRepository.ExecuteNonQueryAsync(
                    "p_CariFirmaCalisaniSil",
                    parameters);

            // Sonuçları işle
            if (result.IsSuccess)
            {
                // The returned ID comes from the request, so it matches whatever ID was sent even
                // if the procedure removed no row.
                return Response<DeleteCustomerCompanyEmployeesResponse>.SuccessResult(new DeleteCustomerCompanyEmployeesResponse
                {
                    CustomerCompanyEmployeesID = request.ID,
                    IsSuccess = result.IsSuccess,
                    Message = "Kayıt Başarı İle Silindi"
                });
            }


            return Response<DeleteCustomerCompanyEmployeesResponse>.Fail(result.ErrorMessage);
        }
        catch (Exception ex)
        {
            return Response<DeleteCustomerCompanyEmployeesResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }



}
