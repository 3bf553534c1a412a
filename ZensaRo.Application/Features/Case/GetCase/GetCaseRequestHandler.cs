/*
 * Lists cash desks for a user who holds both the Kasa and KasaTanimlamaGor permissions. The
 * request's active flag and user filter go to the p_KasalarGetir procedure, and each Kasa row is
 * mapped to a CaseDto and wrapped in a success response. Every exception raised inside the try,
 * including a missing permission or an empty result, is caught and returned as a failed Response
 * carrying the exception text, so no exception leaves this method.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Case.Dtos;
using ZensaRo.Application.Models.Case.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Case.GetCase;

public class GetCaseRequestHandler(
    IStoredProcedureRepository storedProcedureRepository,
    UserPermissionService permission
) : IRequestHandler<GetCaseRequest, Response<GetCaseResponse>>
{
    public async Task<Response<GetCaseResponse>> Handle(GetCaseRequest request,
        CancellationToken cancellationToken)
    {
        try
        {
            // Both flags must be set, and the first missing one ends the request; the
            // ForbiddenException becomes a Fail response in the catch below, not a separate
            // forbidden result.
            if (!permission.UserPermissions.Kasa)
                throw new ForbiddenException();
            
            if (!permission.UserPermissions.KasaTanimlamaGor)
                throw new ForbiddenException();
            
            // Parametreleri oluştur
            var parameters = new Dictionary<string, object?>
            {
                { "Aktif", request.Active },
                { "Kullanici", request.ByUser }
            };

            // SP sonucu
            var response = await storedProcedureRepository.ExecuteQueryAsync<Kasa>("p_KasalarGetir", parameters);
            
            // An empty list is treated as an error, so the thrown exception ends up as a Fail
            // response with the no-record message.
            if (response == null || response.Data == null || !response.Data.Any())
                throw new CaseAlreadyExistException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");

            // A field-for-field copy that maps the procedure's column names onto the English DTO
            // names.
            var dto = response.Data.Select(x => new CaseDto
            {
                CashDeskID = x.KasaID,
                BranchID = x.SubeID,
                IsActive = x.Aktif,
                CashDeskCode = x.KasaKod,
                CashDeskName = x.KasaIsim,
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

            return Response<GetCaseResponse>.SuccessResult(new GetCaseResponse
            {
                Data = dto
            });
        }
        catch (Exception e)
        {
            // Every failure shares this prefix; callers tell a forbidden request from an empty
            // result only by the appended exception message.
            return Response<GetCaseResponse>.Fail($"Beklenmedik bir hata oluştu: {e.Message}");
        }
    }
}
