/*
 * Saves a bank POS definition through p_BankaPosKaydet. The handler first requires the Banka and
 * BankaTanimlamaKaydet flags. It then reads the caller's user name from the HTTP context, builds
 * the parameter dictionary from the request and wraps the procedure's outcome in a Response. Any
 * thrown exception, including the permission denial, is caught and returned as a failed Response.
 */
using AutoMapper;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Bank.CreateBankPOS;
public class CreateBankPOSRequestHandler : IRequestHandler<CreateBankPOSRequest, Response<CreateBankPOSResponse>>
{
    private readonly IHttpContextAccessor contextAccessor;
    private readonly IStoredProcedureRepository storedProcedureRepository;
    private readonly UserPermissionService _permission;

    public CreateBankPOSRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
    {
        this.storedProcedureRepository = storedProcedureRepository;
        this.contextAccessor = contextAccessor;
        _permission = permission;
    }

    public async Task<Response<CreateBankPOSResponse>> Handle(CreateBankPOSRequest request, CancellationToken cancellationToken)
    {
        try
        {
            #region Permission
            // Both flags must be set. The ForbiddenException is caught below and becomes a failed
            // Response.
            if (!_permission.UserPermissions.Banka)
            {
                throw new ForbiddenException();
            }

            if (!_permission.UserPermissions.BankaTanimlamaKaydet)
            {
                throw new ForbiddenException();
            }
            #endregion

            #region Context
            string _UserName = contextAccessor.HttpContext.User.GetUserName();
            var _UserId = contextAccessor.HttpContext.User.GetUserIdValue();
            var _FullName = contextAccessor.HttpContext.User.GetFullName();
            var _branchId = contextAccessor.HttpContext.User.GetBranchId();
            #endregion

            var procedureParameters = new Dictionary<string, object>
            {
                {"ID", request.Id.HasValue ? request.Id.Value : DBNull.Value},
                { "HesapID", request.AccountId },
                { "Kullan", request.IsActive },
                { "Kod",request.Code},
                { "PosTanimi", request.Description ?? string.Empty },
                { "TaksitSayisi", request.InstallmentCount },
                { "KesintiOrani", request.CommissionRate },
                { "KayitYapanKullanici", _UserName},
                { "DovizTipi",request.CurrencyType},
                { "Baslangic", request.Start},
                { "Bitis", request.End},
                { "EkNumara", request.AdditionalNumber},
            };
            var cbAccountStoredProcedure = await storedProcedureRepository.ExecuteScalarAsync<decimal>("p_BankaPosKaydet", procedureParameters);
            if (cbAccountStoredProcedure.IsSuccess)
            {
                var id = Convert.ToInt32((cbAccountStoredProcedure).Data.FirstOrDefault());

                return Response<CreateBankPOSResponse>.SuccessResult(
                    new CreateBankPOSResponse
                    {
                        BankPOSId = id,
                        IsSuccess = cbAccountStoredProcedure.IsSuccess,
                        Message = "Kayıt Başarı İle kaydedildi"
                    });
            }
            // Returns the procedure's error text unchanged.
            return Response<CreateBankPOSResponse>.Fail(cbAccountStoredProcedure.ErrorMessage);

        }
        catch (Exception ex)
        {
            // Prefixes the exception message, covering permission, context and conversion failures
            // alike.
            return Response<CreateBankPOSResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }
    }
}
