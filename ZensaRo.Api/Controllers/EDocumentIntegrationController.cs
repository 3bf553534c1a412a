/*
 * Exposes the e-document provider operations, company profile, user settings, invoice counters and
 * pending-invoice screens as HTTP endpoints for callers in the EFatura role. Each action turns the
 * incoming query, body, route or form data into a MediatR request, hands it to the injected sender
 * and wraps whatever the handler returns in a 200 response. No state is shared between actions
 * beyond the sender. The one call order that matters is that Authenticate supplies the session_id
 * the SOAP-style actions expect in their bodies. Only SaveGibCounterFromFile does work of its own,
 * reading an uploaded XSLT file into text before dispatching.
 */
using ZensaRo.Api.Controllers;
using ZensaRo.Application.Features.EDocumentIntegration;
using ZensaRo.Application.Features.EDocumentIntegration.Authentication;
using ZensaRo.Application.Features.EDocumentIntegration.Adisyon;
using ZensaRo.Application.Features.EDocumentIntegration.Despatch;
using ZensaRo.Application.Features.EDocumentIntegration.Invoices;
using ZensaRo.Application.Features.EDocumentIntegration.Status;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Api.Controllers;

/// <summary>
/// E-Donusum / EDM API istemci islemleri.
/// </summary>
[ApiController]
[Authorize(Roles = "EFatura")]
[Route("api/[controller]/[action]")]
[Produces("application/json")]
[SwaggerTag("E-Belge Entegrasyon islemleri.")]
public class EDocumentIntegrationController : BaseController
{
    /// <summary>
    /// The only dependency: every action goes through it, and MediatR picks the handler from the
    /// runtime type of the request object sent.
    /// </summary>
    private readonly ISender _sender;

    /// <summary>
    /// Filled by dependency injection, which therefore needs MediatR registered for the request
    /// types used below.
    /// </summary>
    public EDocumentIntegrationController(ISender sender)
    {
        _sender = sender;
    }

    /// <summary>
    /// e-Fatura / e-Irsaliye / e-Adisyon icin EDM oturum acar.
    /// </summary>
    [HttpPost]
    [SwaggerOperation(Summary = "EDM oturum dogrulama", Description = "e-Fatura, e-Irsaliye ve e-Adisyon login islemlerini yapar ve SESSION_ID degerlerini dondurur. user_name/password/secret_key/endpoint degerleri disaridan alinmaz; DB (p_ParametrelerKullanici, Modul=E-Donusum), appsettings ve Settings\\BasicHttpsBindings.ini kaynaklarindan okunur. Opsiyonel olarak sadece kullanici query parametresi verilebilir.")]
    [SwaggerResponse(200, "Kimlik dogrulama tamamlandi.")]
    [SwaggerResponse(400, "Gecersiz istek.")]
    public async Task<IActionResult> Authenticate([FromQuery] string? kullanici = null)
    {
        // Only the optional user name comes from the caller; per the operation description,
        // credentials and endpoints are resolved on the server side, so a null kullanici is passed
        // through unchanged for the handler to interpret.
        var response = await _sender.Send(new AuthenticateEDocumentIntegrationRequest
        {
            Kullanici = kullanici
        });

        // The handler's result is returned as-is with status 200; this controller does no mapping
        // of the response content to other HTTP status codes.
        return Ok(response);
    }

    [HttpPost]
    [SwaggerOperation(
        Summary = "Fatura gonder (e-Fatura / e-Arsiv UBL)",
        Description = "SOAP SendInvoice cagrisi yapar; ham XML yaniti dondurur. Endpoint disaridan alinmaz; appsettings veya Settings\\BasicHttpsBindings.ini [EDM] EFaturaEndpointAddress kaynaklarindan cozulur. session_id Authenticate sonucunda gelir. UBL kaynagi: ubl_xml, ubl_xml_base64, content_base64 veya source_invoice_no (DB). Minimal ornek: session_id + source_invoice_no (+ opsiyonel source_counter_type/year). receiver_vkn/receiver_alias UBL'den tamamlanabilir; e-Arsivde alias bos ise defaultpk.")]
    [SwaggerResponse(400, "Body parse edilemedi veya bos geldi.")]
    public async Task<IActionResult> SendInvoice([FromBody] EdmSendInvoiceRequest request)
    {
        // Guards the case where model binding produces no object, returning a 400 whose message
        // points callers at escaping quotes inside ubl_xml or sending the UBL as base64 instead.
        if (request is null)
            return BadRequest(new { success = false, errors = new[] { "Istek body parse edilemedi. JSON icindeki ubl_xml degerinde cift tirnaklar kacislanmis (\\\") olmali veya ubl_xml_base64/content_base64 kullanilmalidir." } });

        // The bound body is itself the MediatR request, so every source option listed in the
        // description (raw XML, base64, or a source invoice number) is sorted out by the handler,
        // not here.
        var response = await _sender.Send(request);
        return Ok(response);
    }

    [HttpPost]
    [SwaggerOperation(Summary = "Fatura listesi getir", Description = "SOAP GetInvoiceList cagrisi yapar.")]
    public async Task<IActionResult> GetInvoiceList([FromBody] EdmGetInvoiceListRequest request)
    {
        // Like the other SOAP-style actions that follow, the body binds straight to the request
        // type and is forwarded without checks here, so a missing or stale session_id is only
        // noticed further down.
        var response = await _sender.Send(request);
        return Ok(response);
    }

    [HttpPost]
    [SwaggerOperation(Summary = "Yeni fatura listesi getir", Description = "SOAP GetInvoiceListNew cagrisi yapar.")]
    public async Task<IActionResult> GetInvoiceListNew([FromBody] EdmGetInvoiceListNewRequest request)
    {
        var response = await _sender.Send(request);
        return Ok(response);
    }

    [HttpPost]
    [SwaggerOperation(Summary = "Fatura durum sorgula", Description = "SOAP CheckInvoiceNo / GetInvoiceStatus cagrisi yapar.")]
    public async Task<IActionResult> CheckInvoiceNo([FromBody] EdmCheckInvoiceNoRequest request)
    {
        var response = await _sender.Send(request);
        return Ok(response);
    }

    [HttpPost]
    [SwaggerOperation(Summary = "Ticari yanit gonder", Description = "SendInvoiceResponseWithServerSign cagrisi yapar; KABUL/RED varyantlari desteklenir.")]
    public async Task<IActionResult> SendInvoiceCommercialResponse([FromBody] EdmSendInvoiceCommercialResponseRequest request)
    {
        // The KABUL/RED choice travels inside the request body; the action itself does not branch
        // on it.
        var response = await _sender.Send(request);
        return Ok(response);
    }

    [HttpPost]
    [SwaggerOperation(Summary = "Fatura arsiv islemi", Description = "ArchiveInvoice cagrisi yapar. archive_action: ARCHIVE veya DEARCHIVE.")]
    public async Task<IActionResult> ArchiveInvoice([FromBody] EdmArchiveInvoiceRequest request)
    {
        // archive_action (ARCHIVE or DEARCHIVE) is also carried in the body and is not validated
        // at this layer.
        var response = await _sender.Send(request);
        return Ok(response);
    }

    [HttpPost]
    [SwaggerOperation(Summary = "e-Arsiv fatura iptal", Description = "SOAP InvoiceCancel cagrisi yapar.")]
    public async Task<IActionResult> InvoiceCancel([FromBody] EdmInvoiceCancelRequest request)
    {
        var response = await _sender.Send(request);
        return Ok(response);
    }

    [HttpPost]
    [SwaggerOperation(Summary = "Kontor bilgisi getir", Description = "SOAP GetBalance cagrisi yapar.")]
    public async Task<IActionResult> GetBalance([FromBody] EdmGetBalanceRequest request)
    {
        var response = await _sender.Send(request);
        return Ok(response);
    }

    [HttpPost]
    [SwaggerOperation(Summary = "e-Irsaliye listesi getir", Description = "SOAP GetDespatchList cagrisi yapar.")]
    public async Task<IActionResult> GetDespatchList([FromBody] EdmGetDespatchListRequest request)
    {
        var response = await _sender.Send(request);
        return Ok(response);
    }

    [HttpPost]
    [SwaggerOperation(Summary = "e-Irsaliye gonder", Description = "SOAP DespatchSend cagrisi yapar.")]
    public async Task<IActionResult> DespatchSend([FromBody] EdmDespatchSendRequest request)
    {
        var response = await _sender.Send(request);
        return Ok(response);
    }

    [HttpPost]
    [SwaggerOperation(Summary = "Mukellef kontrol", Description = "SOAP UserCheck cagrisi yapar.")]
    public async Task<IActionResult> UserCheck([FromBody] EdmUserCheckRequest request)
    {
        var response = await _sender.Send(request);
        return Ok(response);
    }

    [HttpPost]
    [SwaggerOperation(Summary = "e-Adisyon listesi getir", Description = "SOAP GetAdisyon cagrisi yapar.")]
    public async Task<IActionResult> GetAdisyon([FromBody] EdmGetAdisyonRequest request)
    {
        var response = await _sender.Send(request);
        return Ok(response);
    }

    [HttpPost]
    [SwaggerOperation(Summary = "e-Adisyon gonder", Description = "SOAP SendAdisyon cagrisi yapar.")]
    public async Task<IActionResult> SendAdisyon([FromBody] EdmSendAdisyonRequest request)
    {
        var response = await _sender.Send(request);
        return Ok(response);
    }

    [HttpGet]
    [SwaggerOperation(
        Summary = "E-Donusum firma bilgilerini getir",
        Description = "p_EFaturaFirmaBilgileriGetir SP ile firma profilini getirir."
    )]
    public async Task<IActionResult> GetCompanyProfile()
    {
        // A GET with no inputs: an empty request object is enough because the handler looks up the
        // profile itself.
        var response = await _sender.Send(
            new Application.Features.Settings.EDocumentCompanyProfile.EDocumentCompanyProfileGetRequest());
        return Ok(response);
    }

    [HttpPost]
    [SwaggerOperation(
        Summary = "E-Donusum firma bilgilerini kaydet",
        Description = "p_EFaturaFirmaBilgisiKaydet SP ile firma profilini kaydeder/gunceller."
    )]
    public async Task<IActionResult> SaveCompanyProfile(
        [FromBody] Application.Features.Settings.EDocumentCompanyProfile.EDocumentCompanyProfileSaveRequest request)
    {
        // The same request type covers both insert and update, as the description says; which one
        // happens is decided past this controller.
        var response = await _sender.Send(request);
        return Ok(response);
    }

    [HttpGet]
    [SwaggerOperation(
        Summary = "E-Donusum ayarlarini getir",
        Description = "p_ParametrelerKullanici ile kullanici bazli E-Donusum ayarlarini getirir."
    )]
    public async Task<IActionResult> GetEDocumentSettings(
        [FromQuery] Application.Features.Settings.EDocumentIntegrationSettings.EDocumentIntegrationSettingsGetRequest request)
    {
        // With [FromQuery] on a complex type, each query-string key binds to the matching property
        // of the request, so missing keys leave those properties at their defaults.
        var response = await _sender.Send(request);
        return Ok(response);
    }

    [HttpPost]
    [SwaggerOperation(
        Summary = "E-Donusum ayarlarini kaydet",
        Description = "p_ParametreKaydetKullanici ile kullanici bazli kimlik, seri ve checkbox ayarlarini kaydeder."
    )]
    public async Task<IActionResult> SaveEDocumentSettings(
        [FromBody] Application.Features.Settings.EDocumentIntegrationSettings.EDocumentIntegrationSettingsSaveRequest request)
    {
        var response = await _sender.Send(request);
        return Ok(response);
    }

    [HttpPost]
    [Consumes("multipart/form-data")]
    [SwaggerOperation(
        Summary = "GIB sayac kaydet (XSLT dosya yukleme)",
        Description = "XSLT dosyasini multipart/form-data ile alip p_GibFaturaSayaciKaydet ile sayac satiri kaydeder/gunceller."
    )]
    public async Task<IActionResult> SaveGibCounterFromFile([FromForm] SaveGibCounterFromFileForm form)
    {
        // Defaults for when no usable file arrives: content stays empty and the name comes from
        // the form field alone, or is empty if that is null too, and the request is still sent.
        string xsltContent = string.Empty;
        string xsltFileName = form.XsltDosyaAdi ?? string.Empty;

        // A zero-length upload counts as no file, so an empty file never overwrites the defaults
        // above.
        if (form.XsltFile is not null && form.XsltFile.Length > 0)
        {
            // The upload stream is opened per request and disposed when the block ends; the reader
            // is disposed first because it was declared later.
            await using var stream = form.XsltFile.OpenReadStream();
            // Reads as UTF-8 unless the file starts with a byte order mark, in which case the
            // encoding the BOM indicates is used instead, e.g. a UTF-16 file with a BOM still
            // decodes correctly.
            using var reader = new StreamReader(stream, System.Text.Encoding.UTF8, detectEncodingFromByteOrderMarks: true);
            xsltContent = await reader.ReadToEndAsync();
            // An explicit XsltDosyaAdi wins over the uploaded file's name; for example, with
            // XsltDosyaAdi null and an upload named "sablon.xslt" the stored name becomes
            // "sablon.xslt".
            xsltFileName = form.XsltDosyaAdi ?? form.XsltFile.FileName;
        }

        // The form fields are copied one-to-one; only the file itself is replaced by its decoded
        // text and resolved name.
        var request = new Application.Features.Settings.EDocumentIntegrationManagement.SaveGibCounterRequest
        {
            Id = form.Id,
            SayacTipi = form.SayacTipi,
            Seri = form.Seri,
            FaturaNo = form.FaturaNo,
            Yil = form.Yil,
            XsltDosyaAdi = xsltFileName,
            Xslt = xsltContent
        };

        var response = await _sender.Send(request);
        return Ok(response);
    }

    [HttpGet]
    [SwaggerOperation(
        Summary = "GIB sayac listele",
        Description = "p_GibFaturaSayaciGetir ile sayac satirlarini listeler."
    )]
    public async Task<IActionResult> ListGibCounter(
        [FromQuery] Application.Features.Settings.EDocumentIntegrationManagement.ListGibCounterRequest request)
    {
        var response = await _sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// This template is appended to the controller route, giving
    /// api/EDocumentIntegration/DeleteGibCounter/{id}; a non-integer segment fails the int
    /// constraint, so no route matches and the action never runs.
    /// </summary>
    [HttpDelete("{id:int}")]
    [SwaggerOperation(
        Summary = "GIB sayac sil",
        Description = "p_GibFaturaSayaciSil ile sayac satirini siler."
    )]
    public async Task<IActionResult> DeleteGibCounter([FromRoute] int id)
    {
        // Only the id is sent; whether the row exists is left to the handler.
        var response = await _sender.Send(
            new Application.Features.Settings.EDocumentIntegrationManagement.DeleteGibCounterRequest
            {
                Id = id
            });
        return Ok(response);
    }

    [HttpGet]
    [SwaggerOperation(
        Summary = "Ayarlari kullaniciya gore getir",
        Description = "p_ParametrelerKullanici ile kullaniciya ait E-Donusum parametrelerini getirir."
    )]
    public async Task<IActionResult> GetSettingsByUser(
        [FromQuery] Application.Features.Settings.EDocumentIntegrationManagement.GetEDocumentSettingsByUserRequest request)
    {
        var response = await _sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// CONNECTORSTATUSDESCRIPTION degerini anlam ve onerilen aksiyona cevirir (dokuman bolum 6).
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "EDM durumunu cozumle",
        Description = "CONNECTORSTATUSDESCRIPTION degerini anlam ve onerilen aksiyona cevirir (dokuman bolum 6)."
    )]
    public async Task<IActionResult> ResolveConnectorStatus([FromQuery] string? connector_status_description)
    {
        // A missing query value is turned into an empty string, so the handler always receives a
        // non-null description.
        var response = await _sender.Send(new ResolveEdmConnectorStatusRequest
        {
            ConnectorStatusDescription = connector_status_description ?? string.Empty
        });

        return Ok(response);
    }

    [HttpGet]
    [SwaggerOperation(
        Summary = "Gonderilecek / taslak fatura listesi",
        Description = "p_EFatura_BeklemedeOlanFaturalariListele SP ile bekleyen satis faturalarini listeler (E-Donusum Gonderilecek Fatura / FLPEdonusum Fatura Taslak). Varsayilan tarih araligi son 7 gun; tip=SF. fatura_turu bos veya Tumu = hepsi; E-FATURA, E-ARŞİV, İHRACAT ile filtrelenir. e_adisyon=true yalnizca e-Adisyon taslaklari icin @EAdisyon=1 gonderir. Tarih araligi en fazla 3 ay."
    )]
    [SwaggerResponse(200, "Beklemedeki fatura listesi.")]
    public async Task<IActionResult> ListPendingInvoices([FromQuery] ListPendingInvoicesRequest request)
    {
        // Defaults such as the last 7 days, tip=SF and the 3-month range limit are stated in the
        // operation description; this action applies none of them and simply forwards the bound
        // query.
        var response = await _sender.Send(request);
        return Ok(response);
    }

    [HttpGet]
    [SwaggerOperation(
        Summary = "Beklemedeki fatura kalemleri",
        Description = "p_EFatura_BeklemedeOlanFaturaKalemGetir SP ile secili faturanin kalem detayini getirir."
    )]
    [SwaggerResponse(200, "Fatura kalemleri.")]
    public async Task<IActionResult> GetPendingInvoiceLines([FromQuery] GetPendingInvoiceLinesRequest request)
    {
        // The invoice selector comes from the query string and is forwarded unchanged to the
        // line-detail handler.
        var response = await _sender.Send(request);
        return Ok(response);
    }

    [HttpPost]
    [SwaggerOperation(
        Summary = "Beklemedeki fatura onizleme (UBL)",
        Description = "Liste SP'si tekrar cagrilmaz. FaturaID ile UBL XML uretir (FLPEdonusum satir onizleme / E-Donusum PdfGoruntule akisi). gib_seri bos ise GibBelgeTipi'ne gore varsayilan seri (Parametreler / firma profili) kullanilir. Zaten gonderilmis faturalar reddedilir."
    )]
    [SwaggerResponse(200, "UBL onizleme verisi.")]
    public async Task<IActionResult> PreviewPendingInvoice([FromBody] PreviewPendingInvoiceRequest request)
    {
        // Sent as POST with a body although it only previews; the rejection of already-sent
        // invoices and the default GIB series choice described above happen in the handler.
        var response = await _sender.Send(request);
        return Ok(response);
    }
}
