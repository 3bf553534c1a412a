/*
 * Reads the company profile used for e-documents and returns it as a single DTO. The request
 * carries no data: its handler calls the p_EFaturaFirmaBilgileriGetir stored procedure with an
 * empty parameter object and maps each row onto EDocumentCompanyProfileDto. Only the first row is
 * used, and an empty result still counts as success. Any exception is turned into a failed
 * Response whose text includes the exception message.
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
    /// <summary>
    /// Serializes with snake_case JSON names; every string starts empty, so a fresh instance
    /// serializes empty strings rather than nulls.
    /// </summary>
    public class EDocumentCompanyProfileDto
    {
        [JsonPropertyName("firma_id")]
        [Swashbuckle.AspNetCore.Annotations.SwaggerSchema(
            "FirmaID",
            Nullable = true)]
        public int? FirmaID { get; set; }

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

    /// <summary>
    /// Has no properties; the procedure is called without parameters.
    /// </summary>
    public class EDocumentCompanyProfileGetRequest : IRequest<Response<EDocumentCompanyProfileDto>>
    {
        public EDocumentCompanyProfileGetRequest()
        {
        }
    }

    public class EDocumentCompanyProfileGetRequestHandler : IRequestHandler<EDocumentCompanyProfileGetRequest, Response<EDocumentCompanyProfileDto>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;

        public EDocumentCompanyProfileGetRequestHandler(IStoredProcedureRepository storedProcedureRepository)
        {
            _storedProcedureRepository = storedProcedureRepository;
        }

        public async Task<Response<EDocumentCompanyProfileDto>> Handle(EDocumentCompanyProfileGetRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // The anonymous object has no members, so the procedure gets no arguments.
                var result = await _storedProcedureRepository.ExecuteQueryDynamicAsync<EDocumentCompanyProfileDto>(
                    "p_EFaturaFirmaBilgileriGetir",
                    new
                    {
                    });

                // Any rows after the first are ignored; with no rows a blank profile is returned,
                // so callers get success with FirmaID null instead of a failure.
                var data = result.Data.FirstOrDefault() ?? new EDocumentCompanyProfileDto();

                return Response<EDocumentCompanyProfileDto>.SuccessResult(data);
            }
            catch (Exception ex)
            {
                // Swallows every exception type and reports it as a failed Response.
                return Response<EDocumentCompanyProfileDto>.Fail($"Firma bilgileri alinamadi: {ex.Message}");
            }
        }
    }
}
