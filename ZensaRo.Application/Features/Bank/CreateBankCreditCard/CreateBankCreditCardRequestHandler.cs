/*
 * Saves a bank credit card definition through p_BankaKrediKartiKaydet. The handler requires the
 * Banka and BankaTanimlamaKaydet flags and takes the caller's user name from the HTTP context. It
 * maps the request into procedure parameters, with empty strings standing in for null request
 * text. The procedure's outcome is wrapped in a Response, and every exception is caught and
 * returned as a failed Response.
 */
using AutoMapper;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Bank.CreateBankCreditCard;
public class CreateBankCreditCardRequestHandler : IRequestHandler<CreateBankCreditCardRequest, Response<CreateBankCreditCardResponse>>
{
    private readonly IHttpContextAccessor contextAccessor;
    private readonly IStoredProcedureRepository storedProcedureRepository;
    private readonly UserPermissionService _permission;

    public CreateBankCreditCardRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
    {
        this.storedProcedureRepository = storedProcedureRepository;
        this.contextAccessor = contextAccessor;
        _permission = permission;
    }

    public async Task<Response<CreateBankCreditCardResponse>> Handle(CreateBankCreditCardRequest request, CancellationToken cancellationToken)
    {
        try
        {
            #region Permission
            // Both flags are checked in this order. Either denial throws ForbiddenException, which
            // is caught below.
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
                { "ID", request.Id },
                { "HesapID",  request.AccountId },
                { "Kullan", request.IsActive },
                { "Tanimi", request.Description ?? string.Empty },
                { "KartNo", request.CardNumber ?? string.Empty },
                { "Aktif", request.IsEnabled },
                { "KartLimiti", request.CardLimit },
                { "SonKullanmaTarihi", request.ExpiryDate ?? string.Empty },
                { "KesimGunu", request.CutOffDay },
                { "OdemeGunu", request.PaymentDay },
                { "Aciklama1", request.Description1 ?? string.Empty },
                { "Aciklama2", request.Description2 ?? string.Empty },
                { "KayitYapanKullanici", _UserName },
                { "DovizTipi", request.CurrencyType ?? string.Empty }
            };
            var cbAccountStoredProcedure = await storedProcedureRepository.ExecuteScalarAsync<decimal>("p_BankaKrediKartiKaydet", procedureParameters);
            if (cbAccountStoredProcedure.IsSuccess)
            {
                var id = Convert.ToInt32((cbAccountStoredProcedure).Data.FirstOrDefault());

                return Response<CreateBankCreditCardResponse>.SuccessResult(
                    new CreateBankCreditCardResponse
                    {
                        BankCreditCardId = id,
                        IsSuccess = cbAccountStoredProcedure.IsSuccess,
                        Message = "Kayıt Başarı İle kaydedildi"
                    });
            }
            // Passes the procedure's error text through.
            return Response<CreateBankCreditCardResponse>.Fail(cbAccountStoredProcedure.ErrorMessage);

        }
        catch (Exception ex)
        {
            // Prefixes the exception message for any failure, including a permission denial.
            return Response<CreateBankCreditCardResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }


    }
}
