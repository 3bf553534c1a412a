/*
 * Deletes one customer bank account by ID through the p_CariBankaHesaplariSil stored procedure.
 * Unlike the try body, the CariKartSil permission check runs before the try block. A
 * ForbiddenException from that check therefore propagates out of Handle to the caller instead of
 * becoming a Fail response. Inside the try, the request ID is sent as the "ID" parameter. A
 * successful result echoes the ID with a fixed message, a failed one passes the repository's
 * ErrorMessage to Fail, and any other exception becomes a Fail response.
 */
using MediatR;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Application.Models;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Services;
namespace ZensaRo.Application.Features.Customer.DeleteCustomerBankAccounts;

public class DeleteCustomerBankAccountsRequestHandler : IRequestHandler<DeleteCustomerBankAccountsRequest, Response<DeleteCustomerBankAccountsResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public DeleteCustomerBankAccountsRequestHandler(
        IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<DeleteCustomerBankAccountsResponse>> Handle(
        DeleteCustomerBankAccountsRequest request,
        CancellationToken cancellationToken)
    {
        // Outside the try, so this exception is not converted by the catch below.
        if (!_permission.UserPermissions.CariKartSil)
            throw new ForbiddenException();

        try
        {

            // Stored procedure için parametreleri hazırla
            var parameters = new Dictionary<string, object>
            {

                  { "ID", request.ID }



            };

            // Stored procedure'ü çağır
            var result = await _storedProcedureRepository.ExecuteNonQueryAsync(
                    "p_CariBankaHesaplariSil",
                    parameters);

            // Sonuçları işle
            if (result.IsSuccess)
            {
                // The success response carries the request ID unchanged, not a value returned by
                // the procedure.
                return Response<DeleteCustomerBankAccountsResponse>.SuccessResult(new DeleteCustomerBankAccountsResponse
                {
                    CustomerBankAccountsId = request.ID,
                    IsSuccess = result.IsSuccess,
                    Message = "Kayıt Başarı İle Silindi"
                });
            }


            return Response<DeleteCustomerBankAccountsResponse>.Fail(result.ErrorMessage);
        }
        catch (Exception ex)
        {
            return Response<DeleteCustomerBankAccountsResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }



}
