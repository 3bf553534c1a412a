/*
 * Lists the accounts of one bank by running the p_BankaHesaplariGetir stored procedure. The
 * handler first requires two permission flags from UserPermissionService. It then builds a
 * parameter dictionary from the request, taking the branch from the caller's claims when the
 * request gives none. Each returned BankaHesap row is copied field by field onto a BankAccountDto.
 * Any exception, including a failed permission check, is caught and returned as a Fail response
 * carrying the message text, so nothing is thrown to the caller.
 */
using AutoMapper;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Persistence;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Bank.GetBankAccount;

public class GetBankAccountRequest : IRequest<Response<GetBankAccountResponse>>
{
    [Required]
    [SwaggerSchema("BankaID (zorunlu)", Nullable = false)]
    public required int BankId { get; set; }

    /// <summary>
    /// Null and -1 both mean "no branch given"; either value makes the handler use the branch ID
    /// from the caller's claims instead.
    /// </summary>
    [SwaggerSchema("SubeID (zorunlu)", Nullable = false)]
    public int? BranchID { get; set; } = -1;

    /// <summary>
    /// Defaults to a fixed string, which is passed unchanged as the procedure's Tip parameter.
    /// </summary>
    [Required]
    [SwaggerSchema("Tip (zorunlu)", Nullable = false)]
    public required string Type { get; set; } = "Hesap";

}

public class GetBankAccountRequestHandler : IRequestHandler<GetBankAccountRequest, Response<GetBankAccountResponse>>
{
    private readonly IStoredProcedureRepository storedProcedureRepository;
    private readonly IHttpContextAccessor contextAccessor;
    private readonly Services.UserPermissionService permission;

    public GetBankAccountRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, Services.UserPermissionService permission)
    {
        this.storedProcedureRepository = storedProcedureRepository;
        this.contextAccessor = contextAccessor;
        this.permission = permission;
    }

    public async Task<Response<GetBankAccountResponse>> Handle(GetBankAccountRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Both flags must be true. The ForbiddenException thrown here is caught by the catch
            // block below, so the caller receives a Fail response rather than an exception.
            if (!permission.UserPermissions.Banka)
            {
                throw new ForbiddenException();
            }
            if (!permission.UserPermissions.BankaTanimlamaGor)
            {
                throw new ForbiddenException();
            }

            var userName = contextAccessor.HttpContext.User.GetUserName();
            var userId = contextAccessor.HttpContext.User.GetUserIdValue();
            var userFullName = contextAccessor.HttpContext.User.GetFullName();
            // Of these claim values, only the branch ID is used below, as the fallback for the
            // SubeID parameter.
            var userBranchId = contextAccessor.HttpContext.User.GetBranchId(); // Kullanıcının şube ID'si


            // Each key is a parameter name handed, with its value, to ExecuteQueryAsync below.
            Dictionary<string, object> sqlQuery = new Dictionary<string, object>();
            sqlQuery.Add("BankaID", request.BankId);
            // Example: BranchID 7 sends 7, while BranchID null or the default -1 sends the
            // caller's own branch ID. The cast to object gives both arms of the conditional one
            // type.
            sqlQuery.Add("SubeID", request.BranchID != null && request.BranchID != -1 ? (object)request.BranchID : userBranchId);
            sqlQuery.Add("Tip", request.Type);
            StoredProcedureResult<Models.Bank.Entity.BankaHesap?> result = await storedProcedureRepository.ExecuteQueryAsync<Models.Bank.Entity.BankaHesap>("p_BankaHesaplariGetir", sqlQuery);


            // Each procedure row becomes one BankAccountDto by a direct column-to-property copy,
            // so the output keeps the procedure's row count and order.
            var getBankAccountResponse = new GetBankAccountResponse()
            {
                Data = result.Data.Select(x => new Models.Bank.Dtos.BankAccountDto
                {
                    Id = x.ID,
                    BankId = x.BankaID,
                    BranchId = x.SubeID,
                    Type = x.Tip,
                    AccountCode = x.HesapKodu,
                    AccountNumber = x.HesapNo,
                    IBAN = x.IBAN,
                    AccountName = x.HesapAdi,
                    AccountType = x.HesapTipi,
                    CurrencyType = x.DovizTipi,
                    OpeningDate = x.AcilisTarihi,
                    IsLocked = x.Kilitli,
                    LockDescription = x.KilitAciklama,
                    CreatedDate = x.KayitTarihi,
                    CreatedByUser = x.KayitYapanKullanici,
                    UpdatedDate = x.DuzenlemeTarihi,
                    UpdatedByUser = x.DuzenlemeYapanKullanici,
                    IsDeleted = x.Silindi,
                    DeletedDate = x.SilinenTarih,
                    DeletedByUser = x.SilenKullanici,
                    ParentId = x.UstID,
                    InstallmentCount = x.TaksitSayisi,
                    IsUsed = x.Kullan,
                    Limit = x.Limit,
                    CutOffDay = x.KesimGunu,
                    PaymentDay = x.OdemeGunu,
                    Description1 = x.Aciklama1,
                    Description2 = x.Aciklama2,
                    IsActive = x.Aktif,
                    LastUsage = x.SonKullanma,
                    Start = x.Baslangic,
                    End = x.Bitis,
                    AdditionalNumber = x.EkNumara,
                }).ToList()
            };

            return Response<GetBankAccountResponse>.SuccessResult(getBankAccountResponse);
        }
        catch (Exception ex)
        {
            // The exception message is appended to a fixed prefix, so permission errors and
            // database errors both reach the client through this one Fail path.
            return Response<GetBankAccountResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }
    }
}

public class GetBankAccountRequestValidator : AbstractValidator<GetBankAccountRequest>
{
    public GetBankAccountRequestValidator()
    {
    }
}

public class GetBankAccountResponse
{
    public List<Models.Bank.Dtos.BankAccountDto> Data { get; set; }
}
