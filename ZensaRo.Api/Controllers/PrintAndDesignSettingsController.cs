/*
 * Exposes the print-and-design endpoints as a thin HTTP layer: every action hands its request
 * object to MediatR's ISender, and the handler chosen by the request type does the work. Settings,
 * create and delete actions return the handler's reply unchanged with status 200. Report actions
 * check Success first, then return the PDF bytes in one of three shapes: inline, as a named
 * download, or wrapped in JSON as base64. The label print actions force the TestOnly flag before
 * sending, and the pipe print action makes a second, ordinary print request if the first one
 * fails. The injected sender is the only state the actions share.
 */
using ZensaRo.Application.Features.PrintAndDesignSettings.CustomerListDesignSettings;
using ZensaRo.Application.Features.PrintAndDesignSettings.CreateCustomerListDesignSettings;
using ZensaRo.Application.Features.PrintAndDesignSettings.CustomerListPreview;
using ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListPreview;
using ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListExtrePreview;
using ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListExtreDesignSettings;
using ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListDesignSettings;
using ZensaRo.Application.Features.PrintAndDesignSettings.DeleteDesignSettings;
using ZensaRo.Application.Features.PrintAndDesignSettings.PrintingSalesInvoices;
using ZensaRo.Application.Features.PrintAndDesignSettings.DynamicDesignPdfPreview;
using ZensaRo.Application.Features.PrintAndDesignSettings.StockLabelDesignPdf;
using ZensaRo.Application.Features.PrintAndDesignSettings.StockLabelDesignPrint;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.Linq;
using System.Threading.Tasks;
using ZensaRo.Application.Features.PrintAndDesignSettings.PrintServiceHealthCheck;
using ZensaRo.Application.Features.PrintAndDesignSettings.StockLabelDesignPipePrint;
using ZensaRo.Application.Features.PrintAndDesignSettings.GetInstalledPrinters;

namespace ZensaRo.Api.Controllers;

/// <summary>
/// With the [controller]/[action] route, each method name is its own URL segment, for example
/// api/PrintAndDesignSettings/GetCustomerListPreview, so renaming a method changes its public URL.
/// Produces("application/json") governs object results only; the File results below set their own
/// content type.
/// </summary>
[ApiController]
[Route("api/[controller]/[action]")]
[Produces("application/json")]
[SwaggerTag("Yazdırma ve Dizayn Ayarlar modülü ile ilgili işlemleri içerir.")]
public class PrintAndDesignSettingsController : BaseController
{
    /// <summary>
    /// Set once by the constructor and never reassigned; every action sends its request through it,
    /// so the request type alone decides which handler runs.
    /// </summary>
    private readonly ISender _sender;

    /// <summary>
    /// The sender comes from dependency injection; the controller creates no handlers itself.
    /// </summary>
    public PrintAndDesignSettingsController(ISender sender)
    {
        _sender=sender;
    }

    /// <summary>
    /// Cari Listesi Önizleme Dizayn Ayarlar Bilgilerini Getirir
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Cari Listesi Önizleme Dizayn Ayarlar Bilgilerini Getir", Description = "Cari Listesi Önizleme Dizayn Ayarlar Kayıtlarını Getirir.")]
    [SwaggerResponse(200, "Cari Listesi Önizleme Dizayn Ayarlar Kayıtları Getirildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetCustomerListDesignSettings([FromQuery] CustomerListDesignSettingsRequest customerListDesignSettingsRequest)
    { 
        // The request is bound from the query string, as this is a GET; the reply is returned
        // as-is with 200 even when the handler reports a failure, unlike the PDF actions further
        // down.
        var response = await _sender.Send(customerListDesignSettingsRequest);
        return Ok(response);
    }

    /// <summary>
    /// Dizayn Ayarları kaydını siler.
    /// </summary>
    [HttpDelete]
    [SwaggerOperation(Summary = "Dizayn silinir", Description = "Bir Dizaynı silmek için gerekli bilgileri giriniz.")]
    [SwaggerResponse(200, "Dizayn başarıyla silindi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]

    public async Task<IActionResult> DeleteDesignSettings(DeleteDesignSettingsRequest deleteDesignSettingsRequest)
    {
        // There is no binding attribute, so [ApiController] infers [FromBody] for this complex
        // type; callers must send the request as a JSON body on the DELETE. The reply always comes
        // back with 200, whatever its contents.
        var response = await _sender.Send(deleteDesignSettingsRequest);
        return Ok(response);
    }


    /// <summary>
    /// Yeni Dizayn Ayarları kaydı oluşturur
    /// </summary>
    [HttpPost]

    [SwaggerOperation(Summary = " Dizayn Ayarları kayıt oluştur", Description = "Yeni bir  Dizayn Ayarları oluşturmak için gerekli bilgileri giriniz.")]
    [SwaggerResponse(200, "Dizayn Ayarları kayıt başarıyla oluşturuldu.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> CreateCustomerListDesignSettings(CreateCustomerListDesignSettingsRequest createCustomerListDesignSettingsRequest)
    {
        // Bound from the body by the same [ApiController] inference; no Success check is made, so
        // a failed create still returns 200 with the handler's reply.
        var response = await _sender.Send(createCustomerListDesignSettingsRequest);
        return Ok(response);
    }

    /// <summary>
    /// Cari Listesi PDF Önizleme
    /// </summary>
    /// <param name="customerListPreviewRequest">Cari listesi raporu oluşturma isteği</param>
    /// <returns>PDF dosyası (tarayıcıda görüntülenir)</returns>
    [HttpPost]
    [ProducesResponseType(typeof(FileContentResult), 200, "application/pdf")]
    [ProducesResponseType(typeof(object), 400, "application/json")]
    [SwaggerOperation(
        Summary = "Cari Listesi PDF Önizleme", 
        Description = "Cari Listesi PDF olarak döndürür - Tarayıcıda görüntülenir.")]
    [SwaggerResponse(200, "PDF başarıyla oluşturuldu.", typeof(FileResult))]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetCustomerListPreview([FromBody] CustomerListPreviewRequest customerListPreviewRequest)
    {
        // The inline preview, the download and the base64 actions for the customer list all send
        // the same request type, so they get identical PDF bytes and differ only in how they wrap
        // them.
        var response = await _sender.Send(customerListPreviewRequest);

        // Data is read only after this check, so a failed reply never has its PdfBytes or FileName
        // touched.
        if (!response.Success)
        {
            // On failure the handler's own envelope goes back as JSON with 400, so the caller sees
            // the handler's failure details instead of a file.
            return BadRequest(response);
        }

        // PDF'i tarayıcıda görüntülemek için inline olarak döndür
        return File(response.Data.PdfBytes, "application/pdf");
    }

    /// <summary>
    /// Cari Listesi PDF İndir
    /// </summary>
    /// <param name="customerListPreviewRequest">Cari listesi raporu oluşturma isteği</param>
    /// <returns>PDF dosyası (indirme olarak)</returns>
    [HttpPost]
    [ProducesResponseType(typeof(FileContentResult), 200, "application/pdf")]
    [ProducesResponseType(typeof(object), 400, "application/json")]
    [SwaggerOperation(
        Summary = "Cari Listesi PDF İndir", 
        Description = "Cari Listesi PDF olarak indirilir.")]
    [SwaggerResponse(200, "PDF başarıyla oluşturuldu.", typeof(FileResult))]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> DownloadCustomerListPdf([FromBody] CustomerListPreviewRequest customerListPreviewRequest)
    {
        // Same handler as the preview above; passing FileName to File makes ASP.NET Core add a
        // Content-Disposition attachment header, which makes the browser save the file instead of
        // showing it.
        var response = await _sender.Send(customerListPreviewRequest);

        // The 400 path is the same as in the preview: the envelope is returned untouched and
        // nothing is streamed.
        if (!response.Success)
        {
            return BadRequest(response);
        }

        // PDF'i indirme olarak döndür
        return File(response.Data.PdfBytes, "application/pdf", response.Data.FileName);
    }

    /// <summary>
    /// Cari Listesi PDF Base64
    /// </summary>
    /// <param name="customerListPreviewRequest">Cari listesi raporu oluşturma isteği</param>
    /// <returns>PDF Base64 formatında (iframe/embed için)</returns>
    [HttpPost]
    [SwaggerOperation(
        Summary = "Cari Listesi PDF Base64", 
        Description = "Cari Listesi PDF Base64 formatında döndürür - Frontend iframe/embed için.")]
    [SwaggerResponse(200, "PDF Base64 başarıyla oluşturuldu.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetCustomerListPdfBase64([FromBody] CustomerListPreviewRequest customerListPreviewRequest)
    {
        // Used where the client wants the PDF inside a JSON reply, for example to set an iframe
        // source, instead of as a raw file stream.
        var response = await _sender.Send(customerListPreviewRequest);

        if (!response.Success)
        {
            return BadRequest(response);
        }

        // Base64 turns every 3 bytes into 4 characters, padded up to a multiple of 4; a
        // 300,000-byte PDF becomes 400,000 characters.
        var base64String = Convert.ToBase64String(response.Data.PdfBytes);
        
        // The reply is a new anonymous object, not the handler's envelope; success is written as
        // true because every failure has already returned. The string appears twice, as base64 and
        // inside dataUri, so the 300,000-byte example yields roughly 800,000 characters of JSON.
        return Ok(new { 
            success = true,
            data = new {
                fileName = response.Data.FileName,
                contentType = "application/pdf",
                base64 = base64String,
                dataUri = $"data:application/pdf;base64,{base64String}"
            }
        });
    }
    

    /// <summary>
    /// Cari Hareket Raporu PDF Önizleme
    /// </summary>
    /// <param name="customerTransactionListExtrePreviewRequest">Cari Hareket raporu oluşturma isteği</param>
    /// <returns>PDF dosyası (tarayıcıda görüntülenir)</returns>
    [HttpPost]
    [ProducesResponseType(typeof(FileContentResult), 200, "application/pdf")]
    [ProducesResponseType(typeof(object), 400, "application/json")]
    [SwaggerOperation(
        Summary = "Cari Hareket Raporu Extre PDF Önizleme", 
        Description = "Cari Hareket Raporu Extre PDF olarak döndürür - Tarayıcıda görüntülenir.")]
    [SwaggerResponse(200, "PDF başarıyla oluşturuldu.", typeof(FileResult))]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetCustomerTransactionListExtrePreview([FromBody] CustomerTransactionListExtrePreviewRequest customerTransactionListExtrePreviewRequest)
    {
        // Statement (Extre) preview; it uses a different request type and handler from the plain
        // transaction list below, though both return the same PdfBytes and FileName pair.
        var response = await _sender.Send(customerTransactionListExtrePreviewRequest);

        // If this check fails, the body is JSON instead of a PDF, so clients must read the status
        // code before treating the body as a file.
        if (!response.Success)
        {
            // The handler's failure envelope is passed straight back with 400.
            return BadRequest(response);
        }

        // PDF'i tarayıcıda görüntülemek için inline olarak döndür
        return File(response.Data.PdfBytes, "application/pdf");
    }

    /// <summary>
    /// Cari Hareket Raporu Extre PDF İndir
    /// </summary>
    /// <param name="customerTransactionListExtrePreviewRequest">Cari Hareketlleri raporu oluşturma isteği</param>
    /// <returns>PDF dosyası (indirme olarak)</returns>
    [HttpPost]
    [ProducesResponseType(typeof(FileContentResult), 200, "application/pdf")]
    [ProducesResponseType(typeof(object), 400, "application/json")]
    [SwaggerOperation(
        Summary = "Cari Hareket Raporu Extre PDF İndir", 
        Description = "Cari Hareket Raporu Extre PDF olarak indirilir.")]
    [SwaggerResponse(200, "PDF başarıyla oluşturuldu.", typeof(FileResult))]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> DownloadCustomerTransactionListExtrePreviewPdf([FromBody] CustomerTransactionListExtrePreviewRequest customerTransactionListExtrePreviewRequest)
    {
        // Download form of the statement; the file name shown to the user comes from the handler's
        // FileName, not from anything in this controller.
        var response = await _sender.Send(customerTransactionListExtrePreviewRequest);

        // Success gates the file result exactly as in the inline variant.
        if (!response.Success)
        {
            // Returns the handler's failure envelope as JSON with 400.
            return BadRequest(response);
        }

        // PDF'i indirme olarak döndür
        return File(response.Data.PdfBytes, "application/pdf", response.Data.FileName);
    }

    /// <summary>
    /// Cari Hareket Raporu Extre PDF Base64
    /// </summary>
    /// <param name="customerTransactionListExtrePreviewRequest">Cari Hareket Raporu oluşturma isteği</param>
    /// <returns>PDF Base64 formatında (iframe/embed için)</returns>
    [HttpPost]
    [SwaggerOperation(
        Summary = "Cari Hareket Raporu Extre PDF Base64", 
        Description = "Cari Hareket Raporu Extre PDF Base64 formatında döndürür - Frontend iframe/embed için.")]
    [SwaggerResponse(200, "PDF Base64 başarıyla oluşturuldu.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetCustomerTransactionListExtrePreviewPdfBase64([FromBody] CustomerTransactionListExtrePreviewRequest customerTransactionListExtrePreviewRequest)
    {
        // Base64 form of the statement, built from the same request type as the two actions above.
        var response = await _sender.Send(customerTransactionListExtrePreviewRequest);

        // Checked before encoding, so Convert runs only on a successful reply.
        if (!response.Success)
        {
            return BadRequest(response);
        }

        // Encodes the whole PDF in one call, holding the full string in memory; for large
        // statements this string is about a third bigger than the PDF itself.
        var base64String = Convert.ToBase64String(response.Data.PdfBytes);
        
        // The shape matches the other base64 actions (success, fileName, contentType, base64,
        // dataUri), so a client can handle every report type the same way.
        return Ok(new { 
            success = true,
            data = new {
                fileName = response.Data.FileName,
                contentType = "application/pdf",
                base64 = base64String,
                dataUri = $"data:application/pdf;base64,{base64String}"
            }
        });
    }
    /// <summary>
    /// Cari Hareket Raporu PDF Önizleme
    /// </summary>
    /// <param name="customerTransactionListPreviewRequest">Cari Hareket raporu oluşturma isteği</param>
    /// <returns>PDF dosyası (tarayıcıda görüntülenir)</returns>
    [HttpPost]
    [ProducesResponseType(typeof(FileContentResult), 200, "application/pdf")]
    [ProducesResponseType(typeof(object), 400, "application/json")]
    [SwaggerOperation(
        Summary = "Cari Hareket Raporu PDF Önizleme", 
        Description = "Cari Hareket Raporu PDF olarak döndürür - Tarayıcıda görüntülenir.")]
    [SwaggerResponse(200, "PDF başarıyla oluşturuldu.", typeof(FileResult))]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetCustomerTransactionListPreview([FromBody] CustomerTransactionListPreviewRequest customerTransactionListPreviewRequest)
    {
        // Plain transaction list preview; apart from the request type it behaves exactly like the
        // statement preview.
        var response = await _sender.Send(customerTransactionListPreviewRequest);

        // A false Success short-circuits before Data is read.
        if (!response.Success)
        {
            // The handler's envelope is returned with 400 instead of a file.
            return BadRequest(response);
        }

        // PDF'i tarayıcıda görüntülemek için inline olarak döndür
        return File(response.Data.PdfBytes, "application/pdf");
    }

    /// <summary>
    /// Cari Hareket Raporu PDF İndir
    /// </summary>
    /// <param name="customerTransactionListPreviewRequest">Cari Hareketlleri raporu oluşturma isteği</param>
    /// <returns>PDF dosyası (indirme olarak)</returns>
    [HttpPost]
    [ProducesResponseType(typeof(FileContentResult), 200, "application/pdf")]
    [ProducesResponseType(typeof(object), 400, "application/json")]
    [SwaggerOperation(
        Summary = "Cari Hareket Raporu PDF İndir", 
        Description = "Cari Hareket Raporu PDF olarak indirilir.")]
    [SwaggerResponse(200, "PDF başarıyla oluşturuldu.", typeof(FileResult))]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> DownloadCustomerTransactionListPreviewPdf([FromBody] CustomerTransactionListPreviewRequest customerTransactionListPreviewRequest)
    {
        // Download variant; only the FileName argument separates it from the inline preview.
        var response = await _sender.Send(customerTransactionListPreviewRequest);

        // Same failure guard as the preview.
        if (!response.Success)
        {
            // The failure envelope goes back as JSON.
            return BadRequest(response);
        }

        // PDF'i indirme olarak döndür
        return File(response.Data.PdfBytes, "application/pdf", response.Data.FileName);
    }

    /// <summary>
    /// Cari Hareket Raporu PDF Base64
    /// </summary>
    /// <param name="customerTransactionListPreviewRequest">Cari Hareket Raporu oluşturma isteği</param>
    /// <returns>PDF Base64 formatında (iframe/embed için)</returns>
    [HttpPost]
    [SwaggerOperation(
        Summary = "Cari Hareket Raporu PDF Base64", 
        Description = "Cari Hareket Raporu PDF Base64 formatında döndürür - Frontend iframe/embed için.")]
    [SwaggerResponse(200, "PDF Base64 başarıyla oluşturuldu.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetCustomerTransactionListPreviewPdfBase64([FromBody] CustomerTransactionListPreviewRequest customerTransactionListPreviewRequest)
    {
        // Base64 variant of the transaction list.
        var response = await _sender.Send(customerTransactionListPreviewRequest);

        // Failures return before any encoding is done.
        if (!response.Success)
        {
            // The handler's envelope is returned with 400.
            return BadRequest(response);
        }

        // Same base64 expansion as the other reports: about 4 characters per 3 bytes.
        var base64String = Convert.ToBase64String(response.Data.PdfBytes);
        
        // The wrapper is rebuilt here with success fixed to true; the handler's own envelope
        // fields are not copied into it.
        return Ok(new { 
            success = true,
            data = new {
                fileName = response.Data.FileName,
                contentType = "application/pdf",
                base64 = base64String,
                dataUri = $"data:application/pdf;base64,{base64String}"
            }
        });
    }

    /// <summary>
    /// Cari Hareket Extre Önizleme Dizayn Ayarlar Bilgilerini Getirir
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Cari Hareket Extre Önizleme Dizayn Ayarlar Bilgilerini Getir", Description = "Cari Hareket Extre Önizleme Dizayn Ayarlar Kayıtlarını Getirir.")]
    [SwaggerResponse(200, "Cari Hareket Extre Önizleme Dizayn Ayarlar Kayıtları Getirildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetCustomerTransactionListExtreDesignSettings([FromQuery] CustomerTransactionListExtreDesignSettingsRequest customerTransactionListExtreDesignSettingsRequest)
    {
        // Query-bound GET for the statement design settings; the reply is returned with 200
        // without checking Success.
        var response = await _sender.Send(customerTransactionListExtreDesignSettingsRequest);
        return Ok(response);
    }

    /// <summary>
    /// Cari Hareket Önizleme Dizayn Ayarlar Bilgilerini Getirir
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Cari Hareket Önizleme Dizayn Ayarlar Bilgilerini Getir", Description = "Cari Hareket Önizleme Dizayn Ayarlar Kayıtlarını Getirir.")]
    [SwaggerResponse(200, "Cari Hareket Önizleme Dizayn Ayarlar Kayıtları Getirildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetCustomerTransactionListDesignSettings([FromQuery] CustomerTransactionListDesignSettingsRequest customerTransactionListDesignSettingsRequest)
    {
        // Query-bound GET for the transaction list design settings; it returns the handler's reply
        // as-is with 200.
        var response = await _sender.Send(customerTransactionListDesignSettingsRequest);
        return Ok(response);
    }

    /// <summary>
    /// Tüm Faturaları PDF Önizleme
    /// </summary>
    /// <param name="printingInvoicesRequest">Fatura raporu oluşturma isteği</param>
    /// <returns>PDF dosyası (tarayıcıda görüntülenir)</returns>
    [HttpPost]
    [ProducesResponseType(typeof(FileContentResult), 200, "application/pdf")]
    [ProducesResponseType(typeof(object), 400, "application/json")]
    [SwaggerOperation(
        Summary = "Tüm Faturaların PDF Önizlemesi", 
        Description = "Tüm Faturaların PDF olarak döndürür - Tarayıcıda görüntülenir.")]
    [SwaggerResponse(200, "PDF başarıyla oluşturuldu.", typeof(FileResult))]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetPrintingInvoicesPreview([FromBody] PrintingInvoicesRequest printingInvoicesRequest)
    {
        // Invoice preview; the inline, download and base64 actions all send
        // PrintingInvoicesRequest, so they produce the same bytes.
        var response = await _sender.Send(printingInvoicesRequest);

        // The failure path returns before Data is read.
        if (!response.Success)
        {
            // The handler's envelope goes back as JSON with 400.
            return BadRequest(response);
        }

        // PDF'i tarayıcıda görüntülemek için inline olarak döndür
        return File(response.Data.PdfBytes, "application/pdf");
    }

    /// <summary>
    /// Tüm Faturaları PDF İndir
    /// </summary>
    /// <param name="printingInvoicesRequest">Fatura raporu oluşturma isteği</param>
    /// <returns>PDF dosyası (indirme olarak)</returns>
    [HttpPost]
    [ProducesResponseType(typeof(FileContentResult), 200, "application/pdf")]
    [ProducesResponseType(typeof(object), 400, "application/json")]
    [SwaggerOperation(
        Summary = "Tüm Faturaları PDF İndir", 
        Description = "Tüm Faturaları PDF olarak indirilir.")]
    [SwaggerResponse(200, "PDF başarıyla oluşturuldu.", typeof(FileResult))]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> DownloadPrintingInvoicesPdf([FromBody] PrintingInvoicesRequest printingInvoicesRequest)
    {
        // Invoice download; the attachment name comes from the handler's FileName.
        var response = await _sender.Send(printingInvoicesRequest);

        // The same Success guard as the invoice preview.
        if (!response.Success)
        {
            // Returns the failure envelope with 400.
            return BadRequest(response);
        }

        // PDF'i indirme olarak döndür
        return File(response.Data.PdfBytes, "application/pdf", response.Data.FileName);
    }

    /// <summary>
    /// Tüm Faturaları PDF Base64
    /// </summary>
    /// <param name="printingInvoicesRequest">Fatura Raporu oluşturma isteği</param>
    /// <returns>PDF Base64 formatında (iframe/embed için)</returns>
    [HttpPost]
    [SwaggerOperation(
        Summary = "Tüm Faturaları PDF Base64", 
        Description = "Tüm Faturaları PDF Base64 formatında döndürür - Frontend iframe/embed için.")]
    [SwaggerResponse(200, "PDF Base64 başarıyla oluşturuldu.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetPrintingInvoicesPdfBase64([FromBody] PrintingInvoicesRequest printingInvoicesRequest)
    {
        // Invoice base64 variant for embedding in a page.
        var response = await _sender.Send(printingInvoicesRequest);

        // Checked before encoding.
        if (!response.Success)
        {
            // The handler's envelope is returned with 400.
            return BadRequest(response);
        }

        // Encodes the invoice PDF; the same 3-bytes-to-4-characters growth applies.
        var base64String = Convert.ToBase64String(response.Data.PdfBytes);
        
        // Same JSON wrapper shape as the other base64 actions, with the data URI ready to use as
        // an embed source.
        return Ok(new { 
            success = true,
            data = new {
                fileName = response.Data.FileName,
                contentType = "application/pdf",
                base64 = base64String,
                dataUri = $"data:application/pdf;base64,{base64String}"
            }
        });
    }
    

    /// <summary>
    /// Dinamik Dizayn PDF Önizleme
    /// </summary>
    /// <param name="request">PDF oluşturma isteği</param>
    /// <returns>PDF dosyası (tarayıcıda görüntülenir)</returns>
    [HttpPost]
    [ProducesResponseType(typeof(FileContentResult), 200, "application/pdf")]
    [ProducesResponseType(typeof(object), 400, "application/json")]
    [SwaggerOperation(
        Summary = "Dinamik Dizayn PDF Önizleme",
        Description = "Body'den DizaynKodu alır, p_DizaynGetirVarsayilan ile varsayılan dizaynı seçer, (opsiyonel) data SP resultset'lerini DataSet'e yükleyip PDF döndürür.")]
    public async Task<IActionResult> GetDynamicDesignPdfPreview([FromBody] DynamicDesignPdfPreviewRequest request)
    {
        // The preview and download actions for the dynamic design share
        // DynamicDesignPdfPreviewRequest and its handler; only the file result differs.
        var response = await _sender.Send(request);

        // Data is used only after Success is confirmed.
        if (!response.Success)
        {
            // Returns the handler's envelope with 400.
            return BadRequest(response);
        }

        // No file name is given, so no attachment header is added and the browser can display the
        // PDF inline.
        return File(response.Data.PdfBytes, "application/pdf");
    }

    /// <summary>
    /// Dinamik Dizayn PDF İndir
    /// </summary>
    /// <param name="request">PDF oluşturma isteği</param>
    /// <returns>PDF dosyası (indirme olarak)</returns>
    [HttpPost]
    [ProducesResponseType(typeof(FileContentResult), 200, "application/pdf")]
    [ProducesResponseType(typeof(object), 400, "application/json")]
    [SwaggerOperation(
        Summary = "Dinamik Dizayn PDF İndir",
        Description = "Body'den DizaynKodu alır, dinamik PDF üretir ve dosya olarak indirir.")]
    [SwaggerResponse(200, "PDF başarıyla oluşturuldu.", typeof(FileResult))]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> DownloadDynamicDesignPdf([FromBody] DynamicDesignPdfPreviewRequest request)
    {
        // Same request type and handler as the dynamic preview above.
        var response = await _sender.Send(request);

        // The failure guard mirrors the preview.
        if (!response.Success)
        {
            // Returns the handler's envelope with 400.
            return BadRequest(response);
        }

        // The FileName argument makes this a download instead of an inline view.
        return File(response.Data.PdfBytes, "application/pdf", response.Data.FileName);
    }

    /// <summary>
    /// Stok Etiket PDF İndir
    /// </summary>
    [HttpPost]
    [ProducesResponseType(typeof(FileContentResult), 200, "application/pdf")]
    [ProducesResponseType(typeof(object), 400, "application/json")]
    [SwaggerOperation(
        Summary = "Stok Etiket PDF İndir",
        Description = "Stok + miktar listesine göre geçici barkod verisi oluşturur, seçili veya varsayılan dizaynla PDF üretip indirir.")]
    [SwaggerResponse(200, "PDF başarıyla oluşturuldu.", typeof(FileResult))]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> DownloadStockLabelDesignPdf([FromBody] DownloadStockLabelDesignPdfRequest request)
    {
        // Label PDF download; the handler builds the label data and the design, and this action
        // only unwraps the bytes.
        var response = await _sender.Send(request);

        // A false Success stops before the PDF is read.
        if (!response.Success)
        {
            // Returns the failure envelope with 400.
            return BadRequest(response);
        }

        // Sent as an attachment named by the handler.
        return File(response.Data.PdfBytes, "application/pdf", response.Data.FileName);
    }

    /// <summary>
    /// Stok Etiket Yazdırma Test
    /// </summary>
    [HttpPost]
    [SwaggerOperation(
        Summary = "Stok Etiket Yazdırma Test",
        Description = "Stok + miktar + dizayn ile veri ve rapor oluşturma akışını test eder, yazıcıya fiziksel baskı yapmaz.")]
    [SwaggerResponse(200, "Test akışı başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> TestStockLabelDesignPrint([FromBody] StockLabelDesignPrintRequest request)
    {
        // The flag is overwritten on the server before sending, so the test endpoint stays a dry
        // run whatever value the client put in the body; the test and print endpoints share one
        // request type and handler, and this flag is their only difference.
        request.TestOnly = true;

        // Must come after the flag is set, because the handler reads TestOnly from this same
        // object.
        var response = await _sender.Send(request);

        // Failed test runs return 400 with the handler's reply.
        if (!response.Success)
        {
            // Returns the handler's envelope with 400.
            return BadRequest(response);
        }

        // On success the whole envelope goes back, not a file.
        return Ok(response);
    }

    /// <summary>
    /// Stok Etiket Yazdır
    /// </summary>
    [HttpPost]
    [SwaggerOperation(
        Summary = "Stok Etiket Yazdır",
        Description = "Stok + miktar listesi ile etiket raporunu oluşturur ve PrinterName ile belirtilen yazıcıya gönderir.")]
    [SwaggerResponse(200, "Yazdırma işi kuyruğa gönderildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> PrintStockLabelDesign([FromBody] StockLabelDesignPrintRequest request)
    {
        // Forces a real print run even if the client sent TestOnly as true in the body.
        request.TestOnly = false;

        // Sent after the flag is set, so the handler sees TestOnly as false.
        var response = await _sender.Send(request);

        // A failed print returns 400; the handler's reply is passed back unchanged.
        if (!response.Success)
        {
            // Returns the handler's envelope with 400.
            return BadRequest(response);
        }

        // The success reply is the handler's envelope.
        return Ok(response);
    }

    /// <summary>
    /// Print Service Pipe Test
    /// </summary>
    [HttpPost]
    [SwaggerOperation(
        Summary = "Print Service Pipe Test",
        Description = "minetra-printing-pipe-option bağlantısını test eder. Servis kapalıysa başlatmayı dener.")]
    [SwaggerResponse(200, "Pipe bağlantı testi başarılı.")]
    [SwaggerResponse(400, "Bağlantı testi başarısız.")]
    public async Task<IActionResult> TestPrintServicePipe([FromBody] PrintServiceHealthCheckRequest request)
    {
        // The health check goes through the same sender; its Success value alone decides 200 or
        // 400.
        var response = await _sender.Send(request);

        // A false Success turns into a 400 that carries the handler's reply.
        if (!response.Success)
        {
            // Returns the handler's envelope with 400.
            return BadRequest(response);
        }

        // Returns the success envelope with 200.
        return Ok(response);
    }

    /// <summary>
    /// Stok Etiket Pipe Yazdırma
    /// </summary>
    [HttpPost]
    [SwaggerOperation(
        Summary = "Stok Etiket Pipe Yazdırma",
        Description = "Etiket verisini hazırlar ve FlapServer.Print.Son.exe üzerinden minetra-printing-pipe-option ile yazdırma işini gönderir.")]
    [SwaggerResponse(200, "Yazdırma işi print servisine gönderildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> PrintStockLabelDesignViaPipe([FromBody] StockLabelDesignPipePrintRequest request)
    {
        // The pipe print is tried first; if it fails, the reply is discarded and the ordinary
        // label print path is used.
        var response = await _sender.Send(request);

        // Only a false Success triggers the fallback; a successful pipe print skips straight to
        // the final Ok.
        if (!response.Success)
        {
            // Rebuilds the request for the ordinary print handler field by field: Test maps to
            // TestOnly and each item is copied one property at a time. A field added to the pipe
            // item type must be copied here too, or the fallback will silently drop it.
            var fallbackRequest = new StockLabelDesignPrintRequest
            {
                DizaynKodu = request.DizaynKodu,
                PrinterName = request.PrinterName,
                TestOnly = request.Test,
                Items = request.Items.Select(x => new StockLabelDesignPrintItem
                {
                    StockId = x.StockId,
                    Quantity = x.Quantity,
                    SatirAciklama = x.SatirAciklama,
                    GenelAciklama = x.GenelAciklama
                }).ToList()
            };

            // Sent to the same handler that PrintStockLabelDesign uses; here TestOnly comes from
            // the caller's Test value instead of being forced.
            var fallbackResponse = await _sender.Send(fallbackRequest);

            // The caller only ever sees the fallback's result; if the pipe fails and the fallback
            // succeeds, the reply is 200 with the fallback envelope, and if both fail, it is 400
            // with the fallback envelope.
            if (!fallbackResponse.Success)
            {
                // Returns the fallback's failure envelope with 400.
                return BadRequest(fallbackResponse);
            }

            // Returns the fallback's success envelope with 200.
            return Ok(fallbackResponse);
        }

        // Reached only when the pipe print itself succeeded.
        return Ok(response);
    }

    /// <summary>
    /// Yüklü Yazıcıları Getir
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Yüklü Yazıcıları Getir",
        Description = "API/print servisinin çalıştığı makinede erişilebilir yazıcı adlarını döndürür.")]
    [SwaggerResponse(200, "Yazıcı listesi getirildi.")]
    public async Task<IActionResult> GetInstalledPrinters()
    {
        // The request has no inputs, so it is built here instead of being bound; the reply is
        // always returned with 200 without checking Success.
        var response = await _sender.Send(new GetInstalledPrintersRequest());
        return Ok(response);
    }
}
