/*
 * Deletes one customer transaction via p_CariHareketiSil, choosing the target ID in one of two
 * ways. When ReferenceNo is non-empty, the transfer transactions for that reference are fetched
 * with p_CariVirmanHareketiGetirs and the first row's CariHareketleriID is used; otherwise the
 * request's ID is used directly. The CariHareketSil permission is checked first, and the user name
 * is read from the HttpContext principal before any database work. Every exception, including the
 * permission and not-found ones, ends as a failed Response with a generic prefix.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Features.Customer.DeleteCustomerTransaction;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Customer.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerTransaction;

public class DeleteCustomerTransactionRequestHandler : IRequestHandler<DeleteCustomerTransactionRequest, Response<DeleteCustomerTransactionResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    private readonly IHttpContextAccessor _contextAccessor;

    public DeleteCustomerTransactionRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission,IHttpContextAccessor contextAccessor)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
        _contextAccessor = contextAccessor;
    }

    public async Task<Response<DeleteCustomerTransactionResponse>> Handle(DeleteCustomerTransactionRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (!_permission.UserPermissions.CariHareketSil)
                throw new ForbiddenException();

            #region Token Okuma
            var _UserName = _contextAccessor.HttpContext.User.GetUserName();
            var _UserIdValue = _contextAccessor.HttpContext.User.GetUserIdValue();
            var _FullName = _contextAccessor.HttpContext.User.GetFullName();
            var _BranchId = _contextAccessor.HttpContext.User.GetBranchId();
            #endregion
            int id = 0;

            // ReferenceNo takes precedence: when it is set, request.ID is ignored for the delete.
            // For example, ID 12 with an empty ReferenceNo deletes 12, while a reference whose
            // first transfer row has CariHareketleriID 57 deletes 57.
            if (!string.IsNullOrEmpty(request.ReferenceNo))
            {
                var parametersVirman = new Dictionary<string, object>
                {
                    { "RefNo", request.ReferenceNo }
                };
                var dbResultVirman = await _storedProcedureRepository.ExecuteQueryAsync<CariVirmanHareketi>("p_CariVirmanHareketiGetirs", parametersVirman);
                // A null result, null Data or zero rows all count as not found; the thrown
                // exception is converted to a Fail by the catch below.
                if (dbResultVirman == null || dbResultVirman.Data == null || !dbResultVirman.Data.Any())
                {
                    throw new NoCustomerTransferTransactionFoundException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
                }
                // Only the first row is used, even if the reference matches several, and a null
                // first row falls back to 0.
                id = dbResultVirman.Data.FirstOrDefault()?.CariHareketleriID ?? 0;
            }
            else
            {
                id = request.ID;
            }

            var parameters = new Dictionary<string, object>
            {
                { "ID", id },
                { "@Kullanici", _UserName},
            };

            var dbResult = await _storedProcedureRepository.ExecuteNonQueryAsync("p_CariHareketiSil", parameters);
            if (dbResult.IsSuccess)
            {
                return Response<DeleteCustomerTransactionResponse>.SuccessResult(new DeleteCustomerTransactionResponse
                {
                    CustomerTransactionID = request.ID,
                    IsSuccess = dbResult.IsSuccess,
                    Message = "Kayıt Başarı İle Silindi"
                });
            }

            return Response<DeleteCustomerTransactionResponse>.Fail(dbResult.ErrorMessage);
        }
        catch (Exception ex)
        {
            return Response<DeleteCustomerTransactionResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
