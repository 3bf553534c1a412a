/*
 * Saves the e-document company profile. The request uses the same JSON names as
 * EDocumentCompanyProfileDto, so a profile in that shape maps onto it field for field. The handler
 * sends every field to p_EFaturaFirmaBilgisiKaydet and reads back one integer. That integer and
 * the repository's success flag go into an EDocumentCompanyProfileSaveResponse. A thrown exception
 * becomes a failed Response instead.
 */
using System;
using System.Linq;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Settings.EDocumentCompanyProfile
{
    public class EDocumentCompanyProfileSaveRequest : IRequest<Response<EDocumentCompanyProfileSaveResponse>>
    {
        [JsonPropertyName("firma_id")]
        public int? FirmaId { get; set; }

        [JsonPropertyName("unvan")]
        public string Unvan { get; set; } = string.Empty;

        [JsonPropertyName("vergi_dairesi")]
        public string VergiDairesi { get; set; } = string.Empty;

        [JsonPropertyName("vergi_no")]
        public string VergiNo { get; set; } = string.Empty;

        [JsonPropertyName("tc_kimlik_no")]
        public string TcKimlikNo { get; set; } = string.Empty;

        [JsonPropertyName("telefon_no")]
        public string TelefonNo { get; set; } = string.Empty;

        [JsonPropertyName("mail_kutusu")]
        public string MailKutusu { get; set; } = string.Empty;

        [JsonPropertyName("adres")]
        public string Adres { get; set; } = string.Empty;

        [JsonPropertyName("il")]
        public string Il { get; set; } = string.Empty;

        [JsonPropertyName("ilce")]
        public string Ilce { get; set; } = string.Empty;

        [JsonPropertyName("ulke")]
        public string Ulke { get; set; } = string.Empty;

        [JsonPropertyName("ulke_kod")]
        public string UlkeKod { get; set; } = string.Empty;

        [JsonPropertyName("mersis_no")]
        public string MersisNo { get; set; } = string.Empty;

        [JsonPropertyName("ticaret_sicil_no")]
        public string TicaretSicilNo { get; set; } = string.Empty;

        [JsonPropertyName("firma_turu")]
        public string FirmaTuru { get; set; } = string.Empty;

        [JsonPropertyName("web_sitesi")]
        public string WebSitesi { get; set; } = string.Empty;
    }

    public class EDocumentCompanyProfileSaveRequestHandler : IRequestHandler<EDocumentCompanyProfileSaveRequest, Response<EDocumentCompanyProfileSaveResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;

        public EDocumentCompanyProfileSaveRequestHandler(IStoredProcedureRepository storedProcedureRepository)
        {
            _storedProcedureRepository = storedProcedureRepository;
        }

        public async Task<Response<EDocumentCompanyProfileSaveResponse>> Handle(EDocumentCompanyProfileSaveRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // ExecuteScalarAsync yields a result whose Data holds the returned integer; the
                // parameter names here must match the procedure's parameters.
                var result = await _storedProcedureRepository.ExecuteScalarAsync<int>(
                    "p_EFaturaFirmaBilgisiKaydet",
                    new
                    {
                        FirmaID = request.FirmaId ?? 0,
                        Unvan = request.Unvan,
                        VergiDairesi = request.VergiDairesi,
                        VergiNo = request.VergiNo,
                        TcKimlikNo = request.TcKimlikNo,
                        TelefonNo = request.TelefonNo,
                        MailKutusu = request.MailKutusu,
                        Adres = request.Adres,
                        Il = request.Il,
                        Ilce = request.Ilce,
                        Ulke = request.Ulke,
                        UlkeKod = request.UlkeKod,
                        MersisNo = request.MersisNo,
                        TicaretSicilNo = request.TicaretSicilNo,
                        FirmaTuru = request.FirmaTuru,
                        WebSitesi = request.WebSitesi
                    });

                // FirstOrDefault gives 0 when Data is empty, which is treated the same as the
                // procedure returning 0.
                var returnedFirmaId = result.Data.FirstOrDefault();

                // The outer Response is always a success here; whether the repository call itself
                // succeeded is only visible through the inner IsSuccess flag.
                return Response<EDocumentCompanyProfileSaveResponse>.SuccessResult(new EDocumentCompanyProfileSaveResponse
                {
                    IsSuccess = result.IsSuccess,
                    FirmaId = returnedFirmaId == 0 ? request.FirmaId : returnedFirmaId
                });
            }
            catch (Exception ex)
            {
                return Response<EDocumentCompanyProfileSaveResponse>.Fail($"Firma bilgileri kaydedilemedi: {ex.Message}");
            }
        }
    }
}
