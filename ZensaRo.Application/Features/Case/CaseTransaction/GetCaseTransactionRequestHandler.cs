/*
 * Reads one cash movement by id through p_KasaHareketiGetir and maps each returned
 * KasaHareketGetir row to a GetCaseTransactionDto. The caller needs the Kasa, KasaHareketi and
 * KasaHareketiKaydet permissions. Any exception, including a failed permission check or an empty
 * result, is caught and returned as a failed Response that carries the exception message.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Case.Dtos;
using ZensaRo.Application.Models.Case.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Case.CaseTransaction;

public class GetCaseTransactionRequestHandler(
    IStoredProcedureRepository storedProcedureRepository,
    UserPermissionService permission
) : IRequestHandler<GetCaseTransactionRequest, Response<GetCaseTransactionResponse>>
{
    public async Task<Response<GetCaseTransactionResponse>> Handle(GetCaseTransactionRequest request,
        CancellationToken cancellationToken)
    {
        try
        {
            // The checks run in order and the first missing flag ends the request, so all three
            // must be set.
            if (!permission.UserPermissions.Kasa)
                throw new ForbiddenException();

            if (!permission.UserPermissions.KasaHareketi)
                throw new ForbiddenException();

            if (!permission.UserPermissions.KasaHareketiKaydet)
                throw new ForbiddenException();

            // Parametreleri oluştur
            var parameters = new Dictionary<string, object?>
            {
                { "KasaHareketleriID", request.CashMovementID }
            };

            // SP sonucu
            var response =
                await storedProcedureRepository.ExecuteQueryAsync<KasaHareketGetir>("p_KasaHareketiGetir", parameters);
            // A null response or no row for the id becomes a failure, through the catch below,
            // whose message ends with the not-found text.
            if (response == null || response.Data == null || !response.Data.Any())
                throw new Exception("Kayıt bulunamadı.");

            // The result stays a list, so every row the procedure returns is passed on, not just
            // the first.
            var dto = response.Data.Select(x => new GetCaseTransactionDto
            {
                CashMovementID = x.KasaHareketleriID,
                Type = x.Tip,
                CashDeskName = x.KasaIsim,
                TransactionDate = x.IslemTarihi,
                DocumentNumber = x.BelgeNo,
                Description = x.Aciklama,
                Amount = x.Tutar,
                IsForeignCurrency = x.Dovizli,
                CurrencyCode = x.DovizKod,
                AmountInCurrency = x.DovizTutar,
                ReportCodeID = x.RaporKoduID,
                ReportCode = x.RaporKodu,
                CreatedAt = x.KayitTarihi,
                CreatedBy = x.KayitYapanKullanici,
                UpdatedAt = x.DuzenlemeTarihi,
                UpdatedBy = x.DuzenlemeYapanKullanici,
                MovementType = x.HareketTipi,
                SalesmanCode = x.PlasiyerKod,
                TransactionType = x.IslemTipi,
                ParentID = x.UstID,
                AccountCode = x.HesapKodu,
                AccountID = x.HesapID,
                ReferenceNumber = x.RefNo
            }).ToList();

            return Response<GetCaseTransactionResponse>.SuccessResult(new GetCaseTransactionResponse
            {
                Data = dto
            });
        }
        catch (Exception e)
        {
            // A forbidden caller and a missing record both get this prefix and differ only in the
            // appended message.
            return Response<GetCaseTransactionResponse>.Fail($"Beklenmedik bir hata oluştu: {e.Message}");
        }
    }
}
