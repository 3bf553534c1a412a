/*
 * Saves a service card through the p_HizmetKaydet stored procedure. It checks two permissions,
 * generates a service code with p_HizmetKoduOlustur when none is given, and rejects an empty
 * service name. It then builds the procedure parameters from the request and the caller's user
 * name, and reads the saved record's ID from the scalar result. Procedure failures and a missing
 * name return failed Responses directly, while exceptions, including permission failures, are
 * caught and turned into a failure carrying the exception message.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;
using System.Security.Claims;

namespace ZensaRo.Application.Features.Stock.ServiceRecord
{
    public class ServiceRecordRequestHandler : IRequestHandler<ServiceRecordRequest, Response<ServiceRecordResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly UserPermissionService _permission;
        private readonly IHttpContextAccessor _contextAccessor;

        public ServiceRecordRequestHandler(
            IStoredProcedureRepository storedProcedureRepository,
            UserPermissionService permission,
            IHttpContextAccessor contextAccessor
        )
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
            _contextAccessor = contextAccessor;
        }
        public async Task<Response<ServiceRecordResponse>> Handle(ServiceRecordRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // Both StokHizmetKarti and StokHizmetKartiKaydet must be set. If either is
                // missing, the throw lands in the catch and yields the generic failure message.
                if (!_permission.UserPermissions.StokHizmetKarti) { throw new ForbiddenException(); }
                if (!_permission.UserPermissions.StokHizmetKartiKaydet) { throw new ForbiddenException(); }
                // The user name from the claims is sent as @KayitYapanKullanici.
                string _UserName = _contextAccessor.HttpContext.User.GetUserName();
                var _branchId = _contextAccessor.HttpContext.User.GetUserIdValue();
                string? fullname = _contextAccessor.HttpContext.User.GetFullName();
                string? bID = _contextAccessor.HttpContext.User.GetBranchId();

                // Code generation runs before the name check. A request missing both code and name
                // therefore still calls p_HizmetKoduOlustur before being rejected.
                if (string.IsNullOrEmpty(request.ServiceCode))
                {
                    var serviceCodeResult = await _storedProcedureRepository.ExecuteScalarAsync<string>("p_HizmetKoduOlustur", new Dictionary<string, object>
                    {
                        { "@TIP", "-1" }
                    });

                    if (!serviceCodeResult.IsSuccess)
                        return Response<ServiceRecordResponse>.Fail("Hizmet kodu oluşturulamadı: " + serviceCodeResult.ErrorMessage);

                    // First() takes the generated code and throws if Data is empty, which ends in
                    // the catch. The code is written back onto the request object.
                    request.ServiceCode = serviceCodeResult.Data.First();
                }

                if (string.IsNullOrEmpty(request.ServiceName))
                {
                    return Response<ServiceRecordResponse>.Fail("Hizmet ismi girmelisiniz.");
                }

                // A null ServiceRecordID is sent as -1. A blank currency unit or description
                // becomes DBNull, while the other request values are passed as they are.
                var parametersBase = new Dictionary<string, object>
                {
                    { "@ID", request.ServiceRecordID ?? -1 },
                    { "@StokKod", request.ServiceCode },
                    { "@StokIsim", request.ServiceName },
                    { "@OlcuBirimi", request.Unit },
                    { "@KdvAlis", request.VatPurchase },
                    { "@GrupKodu1ID", request.GroupCode1ID },
                    { "@GrupKodu2ID", request.GroupCode2ID },
                    { "@GrupKodu3ID", request.GroupCode3ID },
                    { "@HizmetFiyat", request.ServicePrice },
                    { "@HizmetDovizFiyat", request.ServiceCurrencyPrice },
                    { "@HizmetDovizBirim", !string.IsNullOrWhiteSpace(request.ServiceCurrencyUnit) ? request.ServiceCurrencyUnit : DBNull.Value },
                    { "@Aciklama1", !string.IsNullOrWhiteSpace(request.Description) ? request.Description : DBNull.Value },
                    { "@KayitYapanKullanici", _UserName }
                };

                int _ID = 0;
                // Only an explicit -1 takes this branch. A null ServiceRecordID also sends @ID =
                // -1, but it fails this comparison and goes to the int branch below.
                if (request.ServiceRecordID == -1)
                {
                    var result = await _storedProcedureRepository.ExecuteScalarAsync<decimal>(
                        "p_HizmetKaydet",
                        parametersBase
                    );

                    if (!result.IsSuccess)
                        return Response<ServiceRecordResponse>.Fail("Hizmet kaydı başarısız: " + result.ErrorMessage);
                    // Convert.ToInt32 rounds the decimal to the nearest integer, with halves going
                    // to the even one (12.5 gives 12). It throws OverflowException outside the int
                    // range.
                    _ID = Convert.ToInt32(result.Data.First());
                    return Response<ServiceRecordResponse>.SuccessResult(new ServiceRecordResponse
                    {
                        ServiceRecordId = _ID,
                        IsSuccess = result.IsSuccess
                    });
                }
                else
                {
                    var result = await _storedProcedureRepository.ExecuteScalarAsync<int>(
                        "p_HizmetKaydet",
                        parametersBase
                    );

                    if (!result.IsSuccess)
                        return Response<ServiceRecordResponse>.Fail("Hizmet kaydı başarısız: " + result.ErrorMessage);
                    // Here the scalar is read directly as int. First() throws on an empty result,
                    // and the catch reports it.
                    _ID = result.Data.First();
                    return Response<ServiceRecordResponse>.SuccessResult(new ServiceRecordResponse
                    {
                        ServiceRecordId = _ID,
                        IsSuccess = result.IsSuccess
                    });
                }


            }
            catch (Exception ex)
            {
                // Exceptions from the procedure calls, the permission checks or First() end here
                // as a failed Response carrying the exception message.
                return Response<ServiceRecordResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
            }
        }
    }

}
