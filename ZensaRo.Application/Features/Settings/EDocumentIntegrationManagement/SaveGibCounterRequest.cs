/*
 * Creates or updates a GIB invoice counter together with an optional XSLT template. The handler
 * first works out the template text, either from the plain field or by decoding the Base64 field
 * as UTF-8. It then sends the counter fields and the template to p_GibFaturaSayaciKaydet. The
 * request object is echoed back on success. A bad Base64 value or any repository exception ends in
 * a failed Response.
 */
using System;
using System.Text;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Settings.EDocumentIntegrationManagement;

public class SaveGibCounterRequest : IRequest<Response<SaveGibCounterResponse>>
{
    [JsonPropertyName("id")]
    public int Id { get; set; } = -1;

    [JsonPropertyName("sayac_tipi")]
    public string SayacTipi { get; set; } = string.Empty;

    [JsonPropertyName("seri")]
    public string Seri { get; set; } = string.Empty;

    [JsonPropertyName("fatura_no")]
    public string FaturaNo { get; set; } = string.Empty;

    [JsonPropertyName("yil")]
    public string Yil { get; set; } = string.Empty;

    [JsonPropertyName("xslt_dosya_adi")]
    public string XsltDosyaAdi { get; set; }

    [JsonPropertyName("xslt")]
    public string Xslt { get; set; }

    [JsonPropertyName("xslt_base64")]
    public string XsltBase64 { get; set; }
}

public class SaveGibCounterResponse
{
    [JsonPropertyName("message")]
    public string Message { get; set; } = "GIB sayac kaydedildi.";

    [JsonPropertyName("data")]
    public SaveGibCounterRequest Data { get; set; } = new();
}

public class SaveGibCounterRequestHandler : IRequestHandler<SaveGibCounterRequest, Response<SaveGibCounterResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;

    public SaveGibCounterRequestHandler(IStoredProcedureRepository storedProcedureRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
    }

    public async Task<Response<SaveGibCounterResponse>> Handle(SaveGibCounterRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Plain Xslt takes precedence: Base64 is decoded only when Xslt is blank and
            // XsltBase64 is not. If Xslt is "  " and XsltBase64 is empty, "  " is sent.
            var xsltText = request.Xslt ?? string.Empty;
            if (string.IsNullOrWhiteSpace(xsltText) && !string.IsNullOrWhiteSpace(request.XsltBase64))
            {
                xsltText = DecodeBase64Utf8(request.XsltBase64);
            }

            await _storedProcedureRepository.ExecuteNonQueryAsync("p_GibFaturaSayaciKaydet",
                new
                {
                    SayacTipi = request.SayacTipi,
                    Seri = request.Seri,
                    FaturaNo = request.FaturaNo,
                    xslt = xsltText,
                    xsltDosyaAdi = request.XsltDosyaAdi ?? string.Empty,
                    ID = request.Id,
                    Yil = request.Yil
                });

            // Success depends only on no exception being thrown; the non-query result is not
            // examined.
            return Response<SaveGibCounterResponse>.SuccessResult(new SaveGibCounterResponse
            {
                Data = request
            });
        }
        catch (Exception ex)
        {
            return Response<SaveGibCounterResponse>.Fail($"GIB sayac kaydedilemedi: {ex.Message}");
        }
    }

    /// <summary>
    /// Turns a Base64 format error into an ArgumentException, which the caller's catch reports as a
    /// failed Response.
    /// </summary>
    private static string DecodeBase64Utf8(string value)
    {
        try
        {
            var bytes = Convert.FromBase64String(value);
            // Invalid UTF-8 sequences do not throw here; the default UTF8 decoder substitutes
            // U+FFFD for them.
            return Encoding.UTF8.GetString(bytes);
        }
        catch (FormatException ex)
        {
            throw new ArgumentException("xslt_base64 gecersiz bir Base64 degeri.", nameof(value), ex);
        }
    }
}
