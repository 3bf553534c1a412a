/*
 * Produces a paged bank transaction report by running the p_BankaHareketListesi stored procedure
 * with a filter built from the request. The handler checks two permission flags and reads the
 * caller's user name from the HTTP context. It builds a dictionary of named procedure parameters
 * and maps each BankaHareketRaporu row to a BankActionReportDto. The rows are sorted by
 * transaction ID, newest first, and one page is sliced out in memory. Every matching row is loaded
 * before paging, so the page size limits what is returned, not what is read.
 */
using ZensaRo.Application.Models.Bank.Dtos;
using ZensaRo.Application.Models;
using MediatR;
using System.Collections.Generic;
using ZensaRo.Application.Exceptions;
using ZensaRo.Domain.Interfaces;
using Microsoft.AspNetCore.Http;
using System;
using System.Linq;
using System.Net.Mail;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Application.Services;
using Swashbuckle.AspNetCore.Annotations;
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.GetBankActionReport;

/// <summary>
/// Every filter is optional. The list-style fields are handed to the procedure as single strings
/// and are never split in this code.
/// </summary>
public class GetBankActionReportRequest : IRequest<Response<GetBankActionReportResponse>>
{
    [SwaggerSchema("Hesap ID", Nullable = true)]
    public int? AccountId { get; set; }

    [SwaggerSchema("Banka ID", Nullable = true)]
    public int? BankId { get; set; }

    [SwaggerSchema("Şube ID", Nullable = true)]
    public int? BranchId { get; set; }

    [SwaggerSchema("İşlem Tipi (virgülle ayrılmış: 'N'depo','N'havale',...)", Nullable = true)]
    public string? TransactionType { get; set; }

    [SwaggerSchema("İşlem Tipi 1 (virgülle ayrılmış: 'N'depo','N'havale',...)", Nullable = true)]
    public string? TransactionType1 { get; set; }

    [SwaggerSchema("İşlem Tipi 2 (virgülle ayrılmış: 'N'depo','N'havale',...)", Nullable = true)]
    public string? TransactionType2 { get; set; }

    [SwaggerSchema("Hesap Adı", Nullable = true)]
    public string? AccountName { get; set; }

    [SwaggerSchema("Hesap Numarası", Nullable = true)]
    public string? AccountNumber { get; set; }

    [SwaggerSchema("Hesap Tipi (virgülle ayrılmış: 'N'Vadesiz','N'Döviz',...)", Nullable = true)]
    public string? AccountType { get; set; }

    [SwaggerSchema("Hesap Tipi 1  (virgülle ayrılmış: 'N'Vadesiz','N'Döviz',...)", Nullable = true)]
    public string? AccountType1 { get; set; }

    [SwaggerSchema("Hesap Tipi 2 (virgülle ayrılmış: 'N'Vadesiz','N'Döviz',...)", Nullable = true)]
    public string? AccountType2 { get; set; }

    /// <summary>
    /// Dates stay plain strings in the format named in the schema text; the handler never parses
    /// them and sends null as an empty string.
    /// </summary>
    [SwaggerSchema("İşlem Tarihi başlangıcı (yyyyMMdd HH:mm:ss.fff)", Nullable = true)]
    public string? TransactionDateStart { get; set; }

    [SwaggerSchema("İşlem Tarihi bitişi (yyyyMMdd HH:mm:ss.fff)", Nullable = true)]
    public string? TransactionDateEnd { get; set; }

    [SwaggerSchema("Belge Numarası", Nullable = true)]
    public string? DocumentNumber { get; set; }

    [SwaggerSchema("Giriş/Çıkış (virgülle ayrılmış: 'N'G','N'C')", Nullable = true)]
    public string? InOut { get; set; }

    [SwaggerSchema("Giriş/Çıkış 1 (virgülle ayrılmış: 'N'G','N'C')", Nullable = true)]
    public string? InOut1 { get; set; }

    [SwaggerSchema("İşlem Türü (virgülle ayrılmış)", Nullable = true)]
    public string? TransactionCategory { get; set; }

    [SwaggerSchema("Açıklama", Nullable = true)]
    public string? Description { get; set; }

    [SwaggerSchema("İşlem Hesap Numarası", Nullable = true)]
    public string? TransactionAccountNumber { get; set; }

    [SwaggerSchema("İşlem IBAN", Nullable = true)]
    public string? TransactionIBAN { get; set; }

    [SwaggerSchema("Kayıt Yapan Kullanıcı", Nullable = true)]
    public string? CreatedBy { get; set; }

    [SwaggerSchema("Düzenleme Yapan Kullanıcı", Nullable = true)]
    public string? UpdatedBy { get; set; }

    [SwaggerSchema("Kayıt Tarihi", Nullable = true)]
    public string? CreatedDate { get; set; }

    [SwaggerSchema("Düzenleme Tarihi", Nullable = true)]
    public string? UpdatedDate { get; set; }

    [SwaggerSchema("Vade Tarihi (yyyyMMdd)", Nullable = true)]
    public string? DueDate { get; set; }

    /// <summary>
    /// These defaults apply when a property is omitted; an explicit null is replaced by the same
    /// values in the handler.
    /// </summary>
    [SwaggerSchema("Sayfa Numarası", Nullable = true)]
    public int? PageNumber { get; set; } = 1;

    [SwaggerSchema("Sayfa Boyutu", Nullable = true)]
    public int? PageSize { get; set; } = 10;
}

public class GetBankActionReportRequestHandler : IRequestHandler<GetBankActionReportRequest, Response<GetBankActionReportResponse>>
{
    private readonly IStoredProcedureRepository storedProcedureRepository;
    private readonly IHttpContextAccessor contextAccessor;
    private readonly UserPermissionService permission;

    public GetBankActionReportRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
    {
        this.storedProcedureRepository = storedProcedureRepository;
        this.contextAccessor = contextAccessor;
        this.permission = permission;
    }

    public async Task<Response<GetBankActionReportResponse>> Handle(GetBankActionReportRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Both flags are required. The ForbiddenException is caught by the surrounding catch,
            // so the caller sees a Fail response.
            if (!permission.UserPermissions.Banka)
            {
                throw new ForbiddenException();
            }
            if (!permission.UserPermissions.BankaHareketiGor)
            {
                throw new ForbiddenException();
            }

            // Of these claim values, only the user name is used below, to set the creator filter.
            var userName = contextAccessor.HttpContext.User.GetUserName();
            var userId = contextAccessor.HttpContext.User.GetUserIdValue();
            var userFullName = contextAccessor.HttpContext.User.GetFullName();
            var userBranchId = contextAccessor.HttpContext.User.GetBranchId();

            // Null IDs and null text filters go in as null, but null date and user fields go in as
            // empty strings. The creator filter depends on the caller: a user named admin,
            // compared case-insensitively, may pass any CreatedBy value or none. Every other
            // caller is filtered to their own user name, and their CreatedBy is ignored.
            var sqlQuery = new Dictionary<string, object>
            {
                { "BankaID", request.BankId },
                { "SubeID", request.BranchId },
                { "HesapID", request.AccountId },
                { "IslemTipi", request.TransactionType != null ? $"'{request.TransactionType}'" : null },
                { "IslemTipi1", request.TransactionType1 != null ? $"'{request.TransactionType1}'" : null },
                { "IslemTipi2", request.TransactionType2 != null ? $"'{request.TransactionType2}'" : null },
                { "HesapTipi", request.AccountType != null ? $"'{request.AccountType}'" : null },
                { "HesapTipi1", request.AccountType1 != null ? $"'{request.AccountType1}'" : null },
                { "HesapTipi2", request.AccountType2 != null ? $"'{request.AccountType2}'" : null },
                { "HesapNo", request.AccountNumber != null ? $"'{request.AccountNumber}'" : null },
                { "HesapAdi", request.AccountName != null ? $"'{request.AccountName}'" : null },
                { "IslemTarihi", request.TransactionDateStart ?? string.Empty },
                { "IslemTarihi2", request.TransactionDateEnd ?? string.Empty },
                { "BelgeNo", request.DocumentNumber != null ? $"'{request.DocumentNumber}'" : null },
                { "GC", request.InOut != null ? $"'{request.InOut}'" : null },
                { "IslemTuru", request.TransactionCategory != null ? $"'{request.TransactionCategory}'" : null },
                { "GC1", request.InOut1 != null ? $"'{request.InOut1}'" : null },
                { "Aciklama", request.Description != null ? $"'{request.Description}'" : null },
                { "IslemHesapNo", request.TransactionAccountNumber != null ? $"'{request.TransactionAccountNumber}'" : null },
                { "IslemIBAN", request.TransactionIBAN != null ? $"'{request.TransactionIBAN}'" : null },
                { "KayitTarihi", request.CreatedDate ?? string.Empty },
                { "VadeTarihi", request.DueDate ?? string.Empty },
                { "KayitYapanKullanici", string.Equals(userName, "admin", StringComparison.OrdinalIgnoreCase) ? request.CreatedBy ?? string.Empty : userName },
                { "DuzenlemeTarihi", request.UpdatedDate ?? string.Empty },
                { "DuzenlemeYapanKullanici", request.UpdatedBy ?? string.Empty }
            };

            var result = await storedProcedureRepository.ExecuteQueryAsync<Models.Bank.Entity.BankaHareketRaporu>("p_BankaHareketListesi", sqlQuery);

            // A missing or empty result is returned as a Fail response with a message rather than
            // as an empty page, so a filter that matches nothing reaches the client as a failure.
            if (result == null || result.Data == null || !result.Data.Any())
            {
                return Response<GetBankActionReportResponse>.Fail("Herhangi bir banka hareketi verisi bulunamadı.");
            }

            // Tüm verileri al ve sırala
            var allData = result.Data.Select(x => new BankActionReportDto()
            {
                TransactionId = x.HareketID,
                BankCode = x.BankaKodu,
                BankName = x.BankaAdi,
                BranchCode = x.SubeKodu,
                BranchName = x.SubeAdi,
                AccountCode = x.HesapKodu,
                AccountName = x.HesapAdi,
                AccountType = x.HesapTuru,
                AccountCategory = x.HesapTipi,
                Type = x.Tip,
                Type2 = x.Tip2,
                TransactionDate = x.IslemTarihi,
                DocumentNumber = x.BelgeNo,
                TransactionType = x.IslemTipi,
                Direction = x.GC,
                Amount = x.Tutar,
                TransactionFee = x.IslemMasrafi,
                ReportCode1Id = x.RaporKodu1ID,
                ReportCode1 = x.RaporKodu1,
                Description = x.Aciklama,
                TargetAccountNumber = x.IslemHesapNo,
                TargetIban = x.IslemIBAN,
                CreatedDate = x.KayitTarihi,
                CreatedBy = x.KayitYapanKullanici,
                ModifiedDate = x.DuzenlemeTarihi,
                ModifiedBy = x.DuzenlemeYapanKullanici,
                IsForeignCurrency = x.Dovizli,
                CurrencyId = x.DovizID,
                CurrencyCode = x.DovizKod,
                ExchangeRate = x.Kur,
                ForeignAmount = x.DovizTutar
            }).OrderByDescending(x => x.TransactionId).ToList();

            // Client tarafında sayfalama yap

            var pageNumber = request.PageNumber ?? 1;
            // A null page number falls back to 1 and a null page size falls back to 10.
            var pageSize = request.PageSize ?? 10;

            var totalCount = allData.Count;

            // Example: 25 rows with page size 10 gives ceil(2.5) = 3 pages, and zero or one row is
            // reported as one page.
            int totalPages = totalCount <= 1 ? 1 : (int)Math.Ceiling(totalCount / (double)pageSize);

            // Pages are 1-based. Page 3 of size 10 skips 20 rows and returns the last 5 of 25; a
            // page past the end gives an empty list while TotalCount still counts every row.
            var paginatedData = allData.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();

            // PageNumber and PageSize echo the values actually used after defaults, so the client
            // knows which slice it received.
            var response = new GetBankActionReportResponse
            {
                Data = paginatedData,
                TotalPages = totalPages,
                TotalCount = totalCount,
                PageNumber = pageNumber,
                PageSize = pageSize
            };

            return Response<GetBankActionReportResponse>.SuccessResult(response);
        }
        catch (Exception ex)
        {
            // An exception from the permission checks, from reading claims or from the procedure
            // call is reduced to its message in this Fail response.
            return Response<GetBankActionReportResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }
    }

}

public class GetBankActionReportRequestValidator : AbstractValidator<GetBankActionReportRequest>
{
    public GetBankActionReportRequestValidator()
    {
    }
}

/// <summary>
/// TotalCount counts all sorted rows before paging, and Data holds at most PageSize of them.
/// </summary>
public class GetBankActionReportResponse
{
    public List<BankActionReportDto> Data { get; set; }
    public int TotalPages { get; set; }
    public int TotalCount { get; set; }
    public int PageNumber { get; set; }
    public int PageSize { get; set; }
}
