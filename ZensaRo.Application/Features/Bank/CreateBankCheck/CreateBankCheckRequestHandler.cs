/*
 * Saves a cheque definition through p_BankaCekKaydet. The handler requires the Banka and
 * BankaTanimlamaKaydet flags and reads the caller's user name from the HTTP context. It copies the
 * request fields into same-named procedure parameters and returns the procedure's scalar as
 * BankCheckId. Any exception is caught and returned as a failed Response.
 */
using AutoMapper;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Bank.CreateBankCheck;
public class CreateBankCheckRequestHandler : IRequestHandler<CreateBankCheckRequest, Response<CreateBankCheckResponse>>
{
    private readonly IHttpContextAccessor contextAccessor;
    private readonly IStoredProcedureRepository storedProcedureRepository;
    private readonly UserPermissionService _permission;

    public CreateBankCheckRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
    {
        this.storedProcedureRepository = storedProcedureRepository;
        this.contextAccessor = contextAccessor;
        _permission = permission;
    }

    public async Task<Response<CreateBankCheckResponse>> Handle(CreateBankCheckRequest request, CancellationToken cancellationToken)
    {
        try
        {
            #region Permission
            // Either missing flag throws ForbiddenException, which the catch below converts into a
            // failed Response.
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
                {"ID", request.ID.HasValue ? request.ID.Value : DBNull.Value},
                { "HesapID", request.HesapID },
                { "Kullan", request.Kullan },
                { "Kod",request.Kod},
                { "PosTanimi", request.PosTanimi ?? string.Empty },
                { "TaksitSayisi", request.TaksitSayisi },
                { "KesintiOrani", request.KesintiOrani },
                { "SatisVadeOrani", request.SatisVadeOrani },
                { "KayitYapanKullanici", _UserName},
                { "DovizTipi",request.DovizTipi},
                { "Baslangic", request.Baslangic},
                { "Bitis", request.Bitis},
                { "EkNumara", request.EkNumara},
            };
            var cbAccountStoredProcedure = await storedProcedureRepository.ExecuteScalarAsync<decimal>("p_BankaCekKaydet", procedureParameters);
            if (cbAccountStoredProcedure.IsSuccess)
            {
                // Takes the first value of the scalar result and rounds it to an int, so 17.0
                // gives BankCheckId 17 and an empty result gives 0. A value outside the int range
                // throws and ends in the catch.
                var id = Convert.ToInt32((cbAccountStoredProcedure).Data.FirstOrDefault());

                return Response<CreateBankCheckResponse>.SuccessResult(
                    new CreateBankCheckResponse
                    {
                        BankCheckId = id,
                        IsSuccess = cbAccountStoredProcedure.IsSuccess,
                        Message = "Kayıt Başarı İle kaydedildi"
                    });
            }
            // The procedure's error text is returned unchanged.
            return Response<CreateBankCheckResponse>.Fail(cbAccountStoredProcedure.ErrorMessage);

        }
        catch (Exception ex)
        {
            // Prefixes the exception message for every failure.
            return Response<CreateBankCheckResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }


    }
}
