/*
 * Deletes a customer record through the p_CariSil stored procedure on behalf of the signed-in
 * user. Handle first checks the CariKartSil permission. It then reads the user name from the
 * current HttpContext principal and passes it, with the request ID, to the procedure. The
 * procedure's IsSuccess decides between a success payload that echoes the ID and a failure
 * carrying the database error message. Every exception, the permission one included, becomes a
 * failed Response instead of propagating.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Features.Customer.DeleteCustomer;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Customer.DeleteCustomer;

public class DeleteCustomerRequestHandler : IRequestHandler<DeleteCustomerRequest, Response<DeleteCustomerResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly IHttpContextAccessor _contextAccessor;
    private readonly UserPermissionService _permission;
    public DeleteCustomerRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _contextAccessor = contextAccessor;
        _permission = permission;
    }

    public async Task<Response<DeleteCustomerResponse>> Handle(DeleteCustomerRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Throwing here jumps straight to the catch below, so a denied user gets a Fail
            // response prefixed with the generic error text.
            if (!_permission.UserPermissions.CariKartSil)
                throw new ForbiddenException();

            #region Token Okuma

            // HttpContext must be present for these reads; if it is null, the dereference throws
            // and the catch turns it into a failed Response.
            var _UserName = _contextAccessor.HttpContext.User.GetUserName();
            var _UserIdValue = _contextAccessor.HttpContext.User.GetUserIdValue();
            var _FullName = _contextAccessor.HttpContext.User.GetFullName();
            var _BranchId = _contextAccessor.HttpContext.User.GetBranchId();

            #endregion

            // Keys are the procedure's parameter names; SilenKullanici receives the user name
            // taken from the token above.
            var parameters = new Dictionary<string, object>
            {
                { "ID", request.ID },
                { "SilenKullanici", _UserName }
            };

            var dbResult = await _storedProcedureRepository.ExecuteNonQueryAsync("p_CariSil", parameters);
            if (dbResult.IsSuccess)
            {
                return Response<DeleteCustomerResponse>.SuccessResult(new DeleteCustomerResponse
                {
                    CustomerId = request.ID,
                    IsSuccess = dbResult.IsSuccess,
                    Message = "Kayıt Başarı İle Silindi"
                });
            }

            return Response<DeleteCustomerResponse>.Fail(dbResult.ErrorMessage);
        }
        catch (Exception ex)
        {
            return Response<DeleteCustomerResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
