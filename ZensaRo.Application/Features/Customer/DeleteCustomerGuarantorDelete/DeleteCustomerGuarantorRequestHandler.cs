/*
 * Deletes one customer guarantor by ID using the p_CariKefilSil stored procedure. The handler
 * needs the CariKartSil permission, then builds a one-entry parameter map that holds the request
 * ID under "ID" and runs the procedure as a non-query. When the repository reports success, the
 * response repeats the requested ID with a fixed message. Otherwise the repository's error message
 * is returned through Fail. Because the permission check and the call share one try block, any
 * exception from either is returned as a Fail response.
 */
using MediatR;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Application.Models;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Services;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerGuarantorDelete;

public class DeleteCustomerGuarantorRequestHandler : IRequestHandler<DeleteCustomerGuarantorRequest, Response<DeleteCustomerGuarantorResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public DeleteCustomerGuarantorRequestHandler(
        IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<DeleteCustomerGuarantorResponse>> Handle(
        DeleteCustomerGuarantorRequest request,
        CancellationToken cancellationToken)
    {
        try
        {
            
            if (!_permission.UserPermissions.CariKartSil)
                throw new ForbiddenException();

            // Stored procedure için parametreleri hazırla
            var parameters = new Dictionary<string, object>
            {

                  { "ID", request.ID }

            };

            // Stored procedure'ü çağır
            var result = await _storedProcedureRepository.ExecuteNonQueryAsync(
                    "p_CariKefilSil",
                    parameters);

            // Sonuçları işle
            if (result.IsSuccess)
            {
                return Response<DeleteCustomerGuarantorResponse>.SuccessResult(new DeleteCustomerGuarantorResponse
                {
                    CustomerGuarantorID = request.ID,
                    IsSuccess = result.IsSuccess,
                    Message = "Kayıt Başarı İle Silindi"
                });
            }


            return Response<DeleteCustomerGuarantorResponse>.Fail(result.ErrorMessage);
        }
        catch (Exception ex)
        {
            // The Fail text joins a fixed prefix with ex.Message, so the exception's own message
            // reaches the caller.
            return Response<DeleteCustomerGuarantorResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }



}
