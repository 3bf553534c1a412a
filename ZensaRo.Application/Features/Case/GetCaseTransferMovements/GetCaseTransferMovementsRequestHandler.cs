/*
 * Returns the cash-desk transfers of one day to a user holding the Kasa, KasaHareketi and
 * KasaHareketiGor permissions. The request's date string is parsed, cut to its date part and
 * passed to p_KasaTransferHareketleri in 'yyyy-MM-dd' form. Each KasaTransferHareketleri row
 * becomes a CaseTransferMovementsDto. Any exception from a permission check, the parse or the
 * query is caught and returned as a failed Response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Case.Dtos;
using ZensaRo.Application.Models.Case.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.Data.SqlClient;

namespace ZensaRo.Application.Features.Case.GetCaseTransferMovements;

public class GetCaseTransferMovementsRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission) : IRequestHandler<GetCaseTransferMovementsRequest,
    Response<GetCaseTransferMovementsResponse>>
{
    public async Task<Response<GetCaseTransferMovementsResponse>> Handle(GetCaseTransferMovementsRequest request, CancellationToken cancellationToken)
    {
        try
        { 
            // The three permission checks run before the date is parsed, so a caller without
            // permission gets the forbidden failure even when the date is bad.
            if (!permission.UserPermissions.Kasa)
                throw new ForbiddenException();

            if (!permission.UserPermissions.KasaHareketi)
                throw new ForbiddenException();

            if (!permission.UserPermissions.KasaHareketiGor)
                throw new ForbiddenException();

            // Gelen tarih formatı: yyyyMMdd HH:mm:ss.fff
            var dateTime = DateTime.ParseExact(request.Date, new[] { "yyyyMMdd HH:mm:ss.fff", "yyyyMMdd" },
                System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
    
            // Sadece tarih kısmıyla formatla
            dateTime = dateTime.Date;
            // Both accepted input forms lose their time of day here and are sent as year, month
            // and day joined by dashes. A null or badly formatted Date makes ParseExact throw
            // earlier, and the catch turns that into a failure.
            string formatted = dateTime.ToString("yyyy-MM-dd");

            // Parametreleri oluştur
            var parameters = new Dictionary<string, object?>
            {
                { "Tarih", formatted }
            };
            
            // SP sonucu
            var response = await storedProcedureRepository.ExecuteQueryAsync<KasaTransferHareketleri>("p_KasaTransferHareketleri", parameters);
            
            // An empty result is not an error here: an empty Data list is returned as a success.
            var dto = response.Data.Select(x => new CaseTransferMovementsDto
            {
                GuidID = x.GuidID,
                OutgoingCashDeskCode = x.CikisKasaKod,
                OutgoingCashDeskName = x.CikisKasaIsim,
                IncomingCashDeskCode = x.GirisKasaKod,
                IncomingCashDeskName = x.GirisKasaIsim,
                TransactionDate = x.IslemTarihi,
                DocumentNumber = x.BelgeNo,
                Description = x.Aciklama,
                Amount = x.Tutar,
                ReportCode = x.RaporKodu,
                CreatedAt = x.KayitTarihi,
                CreatedBy = x.KayitYapanKullanici
            }).ToList();

            return Response<GetCaseTransferMovementsResponse>.SuccessResult(new GetCaseTransferMovementsResponse
            {
                Data = dto
            });
        }
        catch (Exception e)
        {
            // A failure's message is this prefix followed by the exception text, whether it came
            // from a permission check, the date parse or the query.
            return Response<GetCaseTransferMovementsResponse>.Fail($"Beklenmedik bir hata oluştu: {e.Message}");
        }
    }
}
