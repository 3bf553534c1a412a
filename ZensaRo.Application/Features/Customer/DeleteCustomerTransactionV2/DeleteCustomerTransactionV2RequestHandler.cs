/*
 * Deletes a customer transaction and then, depending on ConnectionType, updates or deletes linked
 * records. After the CariKartSil permission check, the customer's lock status is queried, and any
 * returned row blocks the operation. The main row is removed with p_CariHareketiSil. For
 * TaksitIade, each RelatedIds entry is reset through p_TaksitIadeGuncelleme; for
 * CariBorcSıfırlama, the transaction's parent is looked up and deleted with the same procedure.
 * The steps run one after another as separate calls, and the first failing call returns a Fail
 * after the earlier calls have already executed.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Domain.Repositories;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using FluentValidation.Results;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerTransactionV2;

public class DeleteCustomerTransactionV2RequestHandler : IRequestHandler<DeleteCustomerTransactionV2Request, Response<DeleteCustomerTransactionV2Response>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly ICustomerRepository _customerRepository;
    private readonly UserPermissionService _permission;
    private readonly IHttpContextAccessor _contextAccessor;

    public DeleteCustomerTransactionV2RequestHandler(IStoredProcedureRepository storedProcedureRepository, ICustomerRepository customerRepository, UserPermissionService permission, IHttpContextAccessor contextAccessor)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _customerRepository = customerRepository;
        _permission = permission;
        _contextAccessor = contextAccessor;
    }
    public async Task<Response<DeleteCustomerTransactionV2Response>> Handle(DeleteCustomerTransactionV2Request request, CancellationToken cancellationToken)
    {
        try
        {
            if (!_permission.UserPermissions.CariKartSil)
                throw new ForbiddenException();

            var resultIsLocked = await _customerRepository.CheckCustomerLockedAsync(request.CustomerId);
            // Locked means at least one row comes back. A null or empty result lets the delete
            // proceed, while a returned row throws and the catch returns the prefixed lock
            // message.
            if (resultIsLocked != null && resultIsLocked.Count() > 0)
                throw new CustomerLockedException("Cari Kilitli! İşlem yapamazsınız.");

            var _UserName = _contextAccessor.HttpContext.User.GetUserName();

            var parameters = new Dictionary<string, object>
            {
                { "ID", request.ID },
                { "Kullanici", _UserName }
            };

            var dbResult = await _storedProcedureRepository.ExecuteNonQueryAsync("p_CariHareketiSil", parameters);
            // The main delete must succeed before any linked update runs; a null or failed result
            // stops here with a fixed message.
            if (dbResult == null || !dbResult.IsSuccess)
                return Response<DeleteCustomerTransactionV2Response>.Fail("Kayıt silinemedi.");

            // The comparison is exact and case-sensitive. Any other value, including null, skips
            // both branches, so only the main row is deleted.
            if (request.ConnectionType == "TaksitIade")
            {
                if (request.RelatedIds?.Any() == true)
                {
                    // Each related transaction is set to Durumu 0 in order. With RelatedIds 4, 5
                    // and 6, a failure on 5 returns Fail after 4 was already updated, and 6 is
                    // never sent.
                    foreach (var itemId in request.RelatedIds)
                    {
                        var parametersd = new Dictionary<string, object>
                        {
                            { "CariHareketleriID", itemId },
                            { "Durumu",0}
                        };

                        var dbResultd = await _storedProcedureRepository.ExecuteNonQueryAsync("p_TaksitIadeGuncelleme", parametersd);
                        if (dbResultd == null || !dbResultd.IsSuccess)
                            return Response<DeleteCustomerTransactionV2Response>.Fail("Taksit iade güncellemesi yapılamadı.");
                    }
                }
            }

            if (request.ConnectionType == "CariBorcSıfırlama")
            {
                var parameterss = new Dictionary<string, object>();
                parameterss.Add("ID", request.ID);
                #region mevcut hareketin parentID alanıneri getiriliyor.
                // The parent lookup uses request.ID and runs after the main row's delete call;
                // only the first returned row's CariHareketleriID is deleted.
                var resultParentValidation = await _customerRepository.GetCustomerTransactionParentIdAsync(request.ID);
                #endregion
                if (resultParentValidation != null && resultParentValidation.Any())
                {
                    var sParameters = new Dictionary<string, object>
                    {
                        { "ID", resultParentValidation.FirstOrDefault().CariHareketleriID},
                        { "Kullanici", _UserName }
                    };

                    var sResult = await _storedProcedureRepository.ExecuteNonQueryAsync("p_CariHareketiSil", sParameters);
                    if (sResult == null || !sResult.IsSuccess)
                        return Response<DeleteCustomerTransactionV2Response>.Fail("Bağlı cari hareket silinemedi.");
                }
            }

            // IsSuccess is always true at this point, because a failed main delete returned
            // earlier.
            return Response<DeleteCustomerTransactionV2Response>.SuccessResult(new DeleteCustomerTransactionV2Response
            {
                CustomerTransactionID = request.ID,
                IsSuccess = dbResult.IsSuccess,
                Message = "Kayıt Başarı İle Silindi"
            });
        }
        catch (Exception ex)
        {
            return Response<DeleteCustomerTransactionV2Response>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
