/*
 * Deletes one customer payment note by its ID through the p_CariOdemeNotuSil stored procedure.
 * Handle first requires the CariKartSil permission from UserPermissionService. It then passes the
 * request ID as the single "ID" parameter to the repository's ExecuteNonQueryAsync. A successful
 * result becomes a success response that echoes the requested ID, and a failed result becomes a
 * Fail response carrying the repository's error message. Any exception thrown inside the try
 * block, including the one from the permission check, ends as a Fail response instead of leaving
 * Handle.
 */
using MediatR;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Application.Models;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Services;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerPaymentNote;

public class DeleteCustomerPaymentNoteRequestHandler : IRequestHandler<DeleteCustomerPaymentNoteRequest, Response<DeleteCustomerPaymentNoteResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public DeleteCustomerPaymentNoteRequestHandler(
        IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<DeleteCustomerPaymentNoteResponse>> Handle(
        DeleteCustomerPaymentNoteRequest request,
        CancellationToken cancellationToken)
    {
        try
        {

            if (!_permission.UserPermissions.CariKartSil)
                throw new ForbiddenException();

            // Stored procedure için parametreleri hazırla
            var parameters = new Dictionary<string, object>
            {

                  { "ID", request.ID },



            };

            // Stored procedure'ü çağır
            var result = await _storedProcedureRepository.ExecuteNonQueryAsync(
                    "p_CariOdemeNotuSil",
                    parameters);

            // Sonuçları işle
            if (result.IsSuccess)
            {
                // CustomerPaymentNoteID is copied from the request, not read back from the
                // database, so it always equals the ID that was sent.
                return Response<DeleteCustomerPaymentNoteResponse>.SuccessResult(new DeleteCustomerPaymentNoteResponse
                {
                    CustomerPaymentNoteID = request.ID,
                    IsSuccess = result.IsSuccess,
                    Message = "Kayıt Başarı İle Silindi"
                });
            }


            return Response<DeleteCustomerPaymentNoteResponse>.Fail(result.ErrorMessage);
        }
        catch (Exception ex)
        {
            return Response<DeleteCustomerPaymentNoteResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }



}
