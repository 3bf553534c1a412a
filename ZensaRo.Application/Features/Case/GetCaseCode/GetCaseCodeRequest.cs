/*
 * Fetches a cash desk by id for users allowed to view desk definitions. After three permission
 * checks, the handler passes the id to p_KasaGetir and treats an empty result as an error. Every
 * returned Kasa row is mapped to a CaseDto, so the answer is a list even though one id is sent.
 * All errors, the not-found case and permission denials included, are returned as a Fail response
 * carrying the exception message.
 */
using ZensaRo.Domain.Interfaces;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Http;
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

namespace ZensaRo.Application.Features.Case.GetCaseCode;

/// <summary>
/// kasa numarasına göre kasa bilgisi isteği
/// </summary>
public class GetCaseCodeRequest : IRequest<Response<GetCaseCodeResponse>>
{
    /// <summary>
    /// Defaults to 0 and is passed on as is, null included. The validator adds no range rule, so 0
    /// or a negative id reaches the procedure.
    /// </summary>
    [SwaggerSchema("ID ya göre filtre verir.. Varsayılan: 0", Nullable = true)]
    public long? ID { get; set; }=0;
}


/// <summary>
/// kasa numarasına göre kasa bilgisi isteği handler sınıfı
/// </summary>
public class GetCaseCodeRequestHandler : IRequestHandler<GetCaseCodeRequest, Response<GetCaseCodeResponse>>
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
    public GetCaseCodeRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    /// <summary>
    /// kasa numarasına göre kasa bilgisi metodu
    /// </summary>
    /// <param name="request">GetCaseCodeRequest</param>
    /// <param name="cancellationToken">CancellationToken</param>
    /// <returns>GetCaseCodeResponse</returns>
    /// <exception cref="Exception">Bir hata meydana gelirse hata fırlatır.</exception>
    public async Task<Response<GetCaseCodeResponse>> Handle(GetCaseCodeRequest request, CancellationToken cancellationToken)
    {
        // Wrapping the checks in the try means a ForbiddenException becomes a Fail response too.
        try
        {
            // The module flag, the desk-definition flag and its view flag must all be true. Each
            // failure throws ForbiddenException.
            if (!_permission.UserPermissions.Kasa)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.KasaTanimlama)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.KasaTanimlamaGor)
                throw new ForbiddenException();

            var parameters = new Dictionary<string, object>
            {
                {"ID",request.ID}
            };
            // Each row the procedure returns is read as a Kasa entity.
            var result = await _storedProcedureRepository.ExecuteQueryAsync<ZensaRo.Application.Models.Case.Entity.Kasa>("p_KasaGetir", parameters);

            // A null result, null Data or zero rows throws with a not-found message. The catch
            // below turns that into a Fail response with this text rather than an empty success.
            if (result == null || result.Data == null || !result.Data.Any())
                throw new CaseAlreadyExistException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");

            // Each Kasa field is copied one to one, including the deletion fields. A row the
            // procedure returns is therefore passed on with its IsDeleted value.
            var caseList = result.Data.Select(x => new CaseDto
            {
                CashDeskID = x.KasaID,
                BranchID = x.SubeID,
                IsActive = x.Aktif,
                CashDeskCode = x.KasaKod,
                CashDeskName= x.KasaIsim,
                StartDate = x.BaslangicTarihi,
                OpeningBalance = x.DevirTutari,
                OpeningBalanceInCurrency = x.DevirTutariDovizli,
                ExchangeRate = x.Kur,
                IsForeignCurrency = x.Dovizli,
                CurrencyID = x.DovizID,
                CreatedBy = x.KayitYapanKullanici,
                CreatedAt = x.KayitTarihi,
                UpdatedAt = x.DuzenlemeTarihi,
                UpdatedBy = x.DuzenlemeYapanKullanici,
                IsDeleted = x.Silindi,
                DeletedBy = x.SilenKullanici,
                DeletedAt = x.SilinenTarih,
                CurrencyCode = x.DovizKod,
                AuthorizedUser = x.YetkiliKullanici
            }).ToList();


            // Data always holds at least one item here because of the empty check above.
            var response = new GetCaseCodeResponse
            {
                Data = caseList,
            };

            return Response<GetCaseCodeResponse>.SuccessResult(response);
        }
        catch (Exception ex)
        {
            // The message of the caught exception is appended to a fixed prefix, so callers see
            // the not-found or denial text.
            return Response<GetCaseCodeResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }
    }
}

/// <summary>
/// kasa numarasına göre kasa bilgisi isteği validation sınıfı
/// </summary>
public class GetCaseCodeRequestValidator : AbstractValidator<GetCaseCodeRequest>
{
}

/// <summary>
/// kasa numarasına göre kasa bilgisi isteği response sınıfı
/// </summary>
public class GetCaseCodeResponse
{
    /// <summary>
    /// kasa numarasına göre kasa bilgisi isteği response
    /// </summary>
    public List<CaseDto> Data { get; set; }
}
