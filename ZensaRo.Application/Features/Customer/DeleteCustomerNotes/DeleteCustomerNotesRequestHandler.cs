/*
 * Deletes one customer note through the p_CariNotlarSil stored procedure. Handle checks the
 * CariKartSil permission before building any parameters. The request ID is then sent as the only
 * "ID" parameter to ExecuteNonQueryAsync. The repository's IsSuccess flag picks the outcome: a
 * success response echoing the ID, or a Fail response with the repository's ErrorMessage. The
 * surrounding catch turns any exception, including a ForbiddenException from the check, into a
 * Fail response whose text is a fixed prefix followed by the exception message.
 */
using MediatR;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Application.Models;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Services;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerNotes;

public class DeleteCustomerNotesRequestHandler : IRequestHandler<DeleteCustomerNotesRequest, Response<DeleteCustomerNotesResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public DeleteCustomerNotesRequestHandler(
        IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<DeleteCustomerNotesResponse>> Handle(
        DeleteCustomerNotesRequest request,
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
                    "p_CariNotlarSil",
                    parameters);

            // Sonuçları işle
            if (result.IsSuccess)
            {
                return Response<DeleteCustomerNotesResponse>.SuccessResult(new DeleteCustomerNotesResponse
                {
                    CustomerNotesID = request.ID,
                    IsSuccess = result.IsSuccess,
                    Message = "Kayıt Başarı İle Silindi"
                });
            }


            // Reached only when the procedure reports failure; the result's ErrorMessage is handed
            // to Fail as the response text.
            return Response<DeleteCustomerNotesResponse>.Fail(result.ErrorMessage);
        }
        catch (Exception ex)
        {
            return Response<DeleteCustomerNotesResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }



}
