/*
 * Produces the cash-desk general status report. Once the module and report permissions pass, the
 * handler runs pr_KasaGenelDurumRaporu with no parameters. It maps each row's code, name, total
 * income, total expense and remainder into a CaseGeneralStatusReportDto and returns one page cut
 * from that list in memory. Failures of any kind come back as a Fail response instead of an
 * exception.
 */
using ZensaRo.Domain.Interfaces;
using FluentValidation;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Case.Dtos;
using ZensaRo.Application.Models.Case.Entity;
using ZensaRo.Application.Services;

namespace ZensaRo.Application.Features.Case.GetCaseGeneralStatusReport;

/// <summary>
/// Kasa Genel Durum Raporu request sınıfı
/// </summary>
public class GetCaseGeneralStatusReportRequest : IRequest<Response<GetCaseGeneralStatusReportResponse>>
{
    /// <summary>
    /// The handler falls back to 1 when this is null. A page past the end returns an empty Data
    /// list.
    /// </summary>
    [SwaggerSchema("Sayfa Numarası", Nullable = true)]
    public int? PageNumber { get; set; } = 1;

    /// <summary>
    /// The handler falls back to 10 when this is null, and the value divides the row count for
    /// TotalPages.
    /// </summary>
    [SwaggerSchema("Sayfa Boyutu", Nullable = true)]
    public int? PageSize { get; set; } = 10;
}

/// <summary>
/// Kasa Genel Durum Raporu request handler sınıfı
/// </summary>
public class GetCaseGeneralStatusReportRequestHandler : IRequestHandler<GetCaseGeneralStatusReportRequest, Response<GetCaseGeneralStatusReportResponse>>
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
    /// Request ve Validator sınıflarının oluşturucusu.
    /// </summary>
    /// <param name="storedProcedureRepository">Veritabanı saklı yordam deposu.</param>
    /// <param name="permission">Kullanıcı yetkilendirme servisi.</param>
    public GetCaseGeneralStatusReportRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    /// <summary>
    /// Kasa Genel Durum Raporu method
    /// </summary>
    /// <param name="request">GetCaseGeneralStatusReportRequest</param>
    /// <param name="cancellationToken">CancellationToken</param>
    /// <returns>GetCaseGeneralStatusReportResponse</returns>
    /// <exception cref="Exception">Bir hata meydana gelirse hata fırlatır.</exception>
    public async Task<Response<GetCaseGeneralStatusReportResponse>> Handle(GetCaseGeneralStatusReportRequest request, CancellationToken cancellationToken)
    {
        // The try also wraps the permission checks, so a denial is returned as a Fail response,
        // not thrown.
        try
        {
            // Both the module flag and the report flag are required. The first false one throws
            // ForbiddenException.
            if (!_permission.UserPermissions.Kasa)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.KasaRapor)
                throw new ForbiddenException();

            // No filters are sent, so every row the procedure reports is fetched and paging is
            // applied afterwards.
            var result = await _storedProcedureRepository.ExecuteQueryAsync<KasaGenelDurumRaporu>("pr_KasaGenelDurumRaporu", null);

            // Remaining is copied from the Kalan column as it is, not computed here from income
            // and expense.
            var casesList = result.Data.Select(x => new CaseGeneralStatusReportDto
            {
                CashCode = x.KasaKod,
                CashName = x.KasaIsim,
                TotalIncome = x.ToplamGelir,
                TotalExpense = x.ToplamGider,
                Remaining = x.Kalan
            }).ToList();

            // Sayfalama işlemi
            var pageNumber = request.PageNumber ?? 1;
            var pageSize = request.PageSize ?? 10;
            // For example, 3 desks with pageSize 10 give ceil(0.3) = 1 page and 23 desks give 3.
            // An empty or single-row result is fixed at 1 page.
            var totalPages = (casesList.Count > 1 ) ? (int)Math.Ceiling((double)casesList.Count / pageSize) : 1;
            // Page 2 with pageSize 10 skips 10 rows and takes up to 10.
            var pagedData = casesList.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();

            // TotalCount counts every row returned, while Data holds only the current page.
            var response = new GetCaseGeneralStatusReportResponse
            {
                Data = pagedData,
                TotalPages = totalPages,          // Sayfa sayısı
                TotalCount = casesList.Count,        // Toplam veri sayısı
                PageNumber = pageNumber,// Mevcut sayfa
                PageSize = pageSize     // Sayfa boyutu
            };

            return Response<GetCaseGeneralStatusReportResponse>.SuccessResult(response);
        }
        catch (Exception ex)
        {
            // The caught exception's message is appended to a fixed prefix.
            return Response<GetCaseGeneralStatusReportResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }
    }
}

/// <summary>
/// Kasa Genel Durum Raporu request validator sınıfı
/// </summary>
public class GetCaseGeneralStatusReportRequestValidator : AbstractValidator<GetCaseGeneralStatusReportRequest>
{

}

/// <summary>
/// Kasa Genel Durum Raporu response sınıfı
/// </summary>
public class GetCaseGeneralStatusReportResponse
{
    ///<summary>
    ///Kasa Genel Durum Raporu dto listesi
    ///</summary>
    public List<CaseGeneralStatusReportDto> Data { get; set; }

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
