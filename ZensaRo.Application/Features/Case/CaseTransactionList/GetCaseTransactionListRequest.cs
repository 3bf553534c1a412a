/*
 * Serves the cash-movement list. After three permission flags pass, the handler turns the
 * request's optional filters into a named-parameter dictionary, runs p_KasaHareketListesi, maps
 * each KasaHareket row to a CashTransactionDto and cuts one page from that list in memory. The
 * response holds that page plus totals counted over every returned row. Every failure, a
 * permission denial included, is caught and returned as a Fail response rather than thrown.
 */
using ZensaRo.Domain.Interfaces;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Http;
using Swashbuckle.AspNetCore.Annotations;
using System.Data;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Case.Dtos;
using ZensaRo.Application.Models.Case.Entity;
using ZensaRo.Application.Services;

namespace ZensaRo.Application.Features.Case.CaseTransactionList;

/// <summary>
/// Kasa hareket listesi için request sınıfı.
/// </summary>
public class GetCaseTransactionListRequest : IRequest<Response<GetCaseTransactionListResponse>>
{
    /// <summary>
    /// When null, the handler sends Aktif = true, so leaving it out does not request every row.
    /// </summary>
    [SwaggerSchema("Aktif durumuna göre filtre verir.", Nullable = true)]
    public bool? IsActive { get; set; }

    /// <summary>
    /// Null or empty is sent as an empty string. ReportCode, TransactionType and CurrencyUnit
    /// differ: they are sent as null when empty.
    /// </summary>
    [SwaggerSchema("Belge numarasına göre filtre verir.", Nullable = true)]
    public string? DocumentNumber { get; set; }

    /// <summary>
    /// Sent unchanged under the KasaKod parameter name, and null stays null.
    /// </summary>
    [SwaggerSchema("Kasa Id göre filtre verir.", Nullable = true)]
    public int? CashDeskID { get; set; }


    /// <summary>
    /// Exactly T is sent as an empty string. Any other value is wrapped in single quotes with inner
    /// quotes doubled, so G becomes 'G' and a'b becomes 'a''b'. A null value becomes two quotes
    /// with nothing between, so leaving it out is not the same as sending T.
    /// </summary>
    [SwaggerSchema("Giriş/Çıkış tipine göre filtre verir. 'T' ise tümü.", Nullable = true)]
    public string? GC { get; set; }

    /// <summary>
    /// The handler does not parse this string. Null or empty is sent as an empty string under
    /// IslemTarihi1, and the end date below is handled the same way under IslemTarihi2.
    /// </summary>
    [SwaggerSchema("Başlangıç işlem tarihine göre filtre verir. 'yyyyMMdd HH:mm:ss.fff' formatında gönderilmelidir.", Nullable = true)]
    public string? TransactionDateStart { get; set; }

    [SwaggerSchema("Bitiş işlem tarihine göre filtre verir. 'yyyyMMdd HH:mm:ss.fff' formatında gönderilmelidir.", Nullable = true)]
    public string? TransactionDateEnd { get; set; }

    /// <summary>
    /// Empty or null is sent as null, and other values go through unquoted, as do CurrencyUnit
    /// values.
    /// </summary>
    [SwaggerSchema("Rapor koduna göre filtre verir.", Nullable = true)]
    public string? ReportCode { get; set; }

    /// <summary>
    /// Empty or null is sent as null. Otherwise the value is quoted like GC, so Sale becomes
    /// 'Sale'.
    /// </summary>
    [SwaggerSchema("İşlem tipine göre filtre verir.", Nullable = true)]
    public string? TransactionType { get; set; }

    [SwaggerSchema("Döviz birimine göre filtre verir.", Nullable = true)]
    public string? CurrencyUnit { get; set; }

    [SwaggerSchema("Kaydeden kullanıcıya göre filtre verir.", Nullable = true)]
    public string? CreatedBy { get; set; }


    /// <summary>
    /// Falls back to 1 in the handler when null. A page past the end returns an empty Data list
    /// while the totals stay filled.
    /// </summary>
    [SwaggerSchema("Sayfa Numarası", Nullable = true)]
    public int? PageNumber { get; set; } = 1;

    /// <summary>
    /// Falls back to 10 in the handler when null. It is the divisor when TotalPages is computed.
    /// </summary>
    [SwaggerSchema("Sayfa Boyutu", Nullable = true)]
    public int? PageSize { get; set; } = 10;
}

/// <summary>
/// Kasa hareket listesi için request handler sınıfı.
/// </summary>
public class GetCaseTransactionListRequestHandler : IRequestHandler<GetCaseTransactionListRequest, Response<GetCaseTransactionListResponse>>
{
    /// <summary>
    /// Saklı yordam erişimi için veri deposu.
    /// </summary>
    private readonly IStoredProcedureRepository _storedProcedureRepository;

    /// <summary>
    /// Kullanıcı yetkilendirme servisi.
    /// </summary>
    private readonly UserPermissionService _permission;

    /// <summary>
    /// HTTP isteğindeki kullanıcı bilgilerine erişim.
    /// </summary>
    private readonly IHttpContextAccessor _contextAccessor;


    /// <summary>
    /// Request ve Validator sınıflarının oluşturucusu.
    /// </summary>
    /// <param name="storedProcedureRepository">Veritabanı saklı yordam deposu.</param>
    /// <param name="permission">Kullanıcı yetkilendirme servisi.</param>
    /// <param name="contextAccessor">HTTP kullanıcı erişimi.</param>
    public GetCaseTransactionListRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IHttpContextAccessor contextAccessor)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
        _contextAccessor = contextAccessor;
    }

    /// <summary>
    /// Kasa hareket listesi metodu
    /// </summary>
    /// <param name="request">GetCaseTransactionListRequest</param>
    /// <param name="cancellationToken">CancellationToken</param>
    /// <returns>GetCaseTransactionListResponse</returns>
    /// <exception cref="Exception">Bir hata meydana gelirse hata fırlatır.</exception>
    public async Task<Response<GetCaseTransactionListResponse>> Handle(GetCaseTransactionListRequest request,CancellationToken cancellationToken)
    {
        // The permission checks sit inside this try as well, so every exception ends as a Fail
        // response.
        try
        {
            // The module flag, the cash-movement flag and the view flag must all be true. The
            // first false one throws ForbiddenException, which the catch below turns into a Fail
            // response.
            if (!_permission.UserPermissions.Kasa)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.KasaHareketi)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.KasaHareketiGor)
                throw new ForbiddenException();


            // The user name comes from the current request's claims. If it equals admin, ignoring
            // case, KaydedenKullanici is sent as the CreatedBy filter, or an empty string when that
            // is empty; otherwise the caller's own name is sent.
            var userName = _contextAccessor.HttpContext.User.GetUserName();
            var userId = _contextAccessor.HttpContext.User.GetUserIdValue();
            var fullName = _contextAccessor.HttpContext.User.GetFullName();
            var branchId = _contextAccessor.HttpContext.User.GetBranchId();


            // Filtre parametrelerini hazırla
            var parameters = new Dictionary<string, object>
            {
                { "Aktif", request.IsActive ?? true },
                { "BelgeNo", string.IsNullOrEmpty(request.DocumentNumber) ? "" : request.DocumentNumber },
                { "KasaKod",request.CashDeskID ?? null },
                { "GC", request.GC == "T" ? "" : "'"+request.GC?.Replace("'", "''")+"'" },
                { "IslemTarihi1", string.IsNullOrEmpty(request.TransactionDateStart) ? "" : request.TransactionDateStart },
                { "IslemTarihi2", string.IsNullOrEmpty(request.TransactionDateEnd) ? "" : request.TransactionDateEnd },
                { "RaporKodu", string.IsNullOrEmpty(request.ReportCode) ? null : request.ReportCode },
                { "IslemTipi", string.IsNullOrEmpty(request.TransactionType) ? null : "'" +request.TransactionType.Replace("'", "''")+"'" },
                { "DovizBirimi", string.IsNullOrEmpty(request.CurrencyUnit) ? null : request.CurrencyUnit },
                { "KaydedenKullanici", string.Equals(userName, "admin", StringComparison.OrdinalIgnoreCase) ? (string.IsNullOrEmpty(request.CreatedBy) ? "" : request.CreatedBy) : userName }
            };

            // Saklı yordamdan listeyi al
            var result = await _storedProcedureRepository.ExecuteQueryMultipleAsync<KasaHareket, KasaBakiye2>("p_KasaHareketListesi", parameters, CancellationToken.None);

            // The first result set, Item1, is mapped field for field in the procedure's row order.
            // The whole list is materialized before paging.
            var dtoList = result.Item1.Select(x => new CashTransactionDto()
            {
                CashMovementID = x.KasaHareketleriID,
                CashDeskID = x.KasaID,
                CashDeskCode = x.KasaKod,
                CashDeskName = x.KasaIsim,
                IsActive = x.Aktif,
                Type = x.Tip,
                MovementType = x.HareketTipi,
                TransactionDate = x.IslemTarihi,
                DocumentNumber = x.BelgeNo,
                Description = x.Aciklama,
                Amount = x.Tutar,
                CurrencyID = x.DovizID,
                CurrencyCode = x.DovizKod,
                AmountInCurrency = x.DovizTutar,
                IsForeignCurrency = x.Dovizli,
                ReportCodeID = x.RaporKoduID,
                ReportCode = x.RaporKodu,
                ReportCodeName = x.RaporKoduIsmi,
                CreatedAt = x.KayitTarihi,
                CreatedBy = x.KayitYapanKullanici,
                UpdatedAt = x.DuzenlemeTarihi,
                UpdatedBy = x.DuzenlemeYapanKullanici,
                TransactionType = x.IslemTipi,
                ParentID = x.UstID,
                GuidID = x.GuidID,
                ReferenceNumber = x.RefNo,
            }).ToList();


            // Sayfalama işlemi
            var pageNumber = request.PageNumber ?? 1;
            // Paging runs in memory over every row the procedure returned, so TotalCount is the
            // full filtered count.
            var pageSize = request.PageSize ?? 10;
            var totalCount = dtoList.Count;
            // For example, 25 rows with pageSize 10 give ceil(2.5) = 3 pages. A result of 0 or 1
            // row is fixed at 1 page.
            var totalPages = (dtoList.Count > 1 ) ? (int)Math.Ceiling((double)dtoList.Count / pageSize) : 1;
            // Page 3 of those 25 rows skips (3 - 1) * 10 = 20 rows and takes the last 5.
            var pagedData = dtoList.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();


            // PageNumber and PageSize echo the values used after the null fallbacks.
            var response = new GetCaseTransactionListResponse
            {
                Data = pagedData,
                TotalPages = totalPages,
                TotalCount = totalCount,
                PageNumber = pageNumber,
                PageSize = pageSize
            };

            return Response<GetCaseTransactionListResponse>.SuccessResult(response);
        }
        catch (Exception ex)
        {
            // The exception message is appended to a fixed prefix, so a denial and a database
            // error differ only in text.
            return Response<GetCaseTransactionListResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }
    }
}

/// <summary>
/// Kasa hareket listesi için request validator sınıfı.
/// </summary>
public class GetCaseTransactionListRequestValidator : AbstractValidator<GetCaseTransactionListRequest>
{
}

/// <summary>
/// Kasa hareket listesi için response sınıfı.
/// </summary>
public class GetCaseTransactionListResponse
{
    /// <summary>
    /// Kasa hareket dto listesi
    /// </summary>
    public List<CashTransactionDto> Data { get; set; }

    ///<summary>
    ///Toplam sayfa sayısı
    ///</summary>
    public int TotalPages { get; set; }

    ///<summary>
    ///Toplam item sayısı
    ///</summary>
    public int TotalCount { get; set; }

    ///<summary>
    ///Sayfa numarası
    ///</summary>
    public int PageNumber { get; set; }

    ///<summary>
    ///Sayfa boyutu
    ///</summary>
    public int PageSize { get; set; }
}
