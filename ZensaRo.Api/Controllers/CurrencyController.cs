/*
 * Serves the currency module over HTTP, passing each call as a MediatR request through the
 * injected ISender and returning the handler's result inside Ok. GetDailyRate and
 * GetCurrencyWithCode fill whole request objects from the query string, while create and delete
 * take theirs from the JSON body. The actions keep no state between calls and apply no logic
 * beyond dispatch.
 */
using ZensaRo.Application.Features.Currency.CreateCurrency;
using ZensaRo.Application.Features.Currency.DeleteCurrency;
using ZensaRo.Application.Features.Currency.GetCurrency;
using ZensaRo.Application.Features.Currency.GetCurrencyWithCode;
using ZensaRo.Application.Features.Currency.GetDailyRate;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Api.Controllers
{
    /// <summary>
    /// The Roles check requires the authenticated user to carry the Doviz role. Unlike
    /// CompanyController, no named policy is involved, and the check covers every action below.
    /// </summary>
    [ApiController]
    [Authorize(Roles = "Doviz")]
    [Route("api/[controller]/[action]")]
    [Produces("application/json")]
    [SwaggerTag("Doviz modülü ile ilgili işlemleri içerir.")]
    public class CurrencyController : BaseController
    {
        /// <summary>
        /// Dependency injection sets this once per controller instance, and every action shares it.
        /// </summary>
        private readonly ISender _sender;

        public CurrencyController(ISender sender)
        {
            _sender = sender;
        }

        /// <summary>
        /// Döviz kayıtlarını getirir
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Doviz Bilgilerini Getir", Description = "Doviz Kayıtlarını Getirir.")]
        [SwaggerResponse(200, "Doviz Kayıtları Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCurrency()
        {
            var result = await _sender.Send(new GetCurrencyRequest());
            return Ok(result);
        }

        /// <summary>
        /// Tarih filtrelesine göre gun kur bilgileri getirir
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Günlük Kur Bilgilerini Getir", Description = "Tarih Filtrelesine Göre Günlük Kur Kayıtlarını Getirir.")]
        [SwaggerResponse(200, "Tarih Filtrelesine Göre Günlük Kur Kayıtları Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetDailyRate([FromQuery] GetDailyRateRequest getDailyRateRequest)
        {
            // [FromQuery] on a complex type fills its properties from matching query keys, so the
            // date filter arrives as query parameters rather than as a body.
            var result = await _sender.Send(getDailyRateRequest);
            return Ok(result);
        }

        /// <summary>
        /// DovizKod filtelesine göre döviz kayıtlarını getirir
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Doviz Bilgilerini Getir", Description = "DovizKod Filtrelesine Göre Doviz Kayıtlarını Getirir.")]
        [SwaggerResponse(200, "DovizKod Kod Filtrelesine Göre Doviz Kayıtları Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCurrencyWithCode([FromQuery] GetCurrencyWithCodeRequest getCurrencyWithCodeRequest)
        {
            // The currency code is likewise read from query keys into the request object, which is
            // forwarded as bound.
            var result = await _sender.Send(getCurrencyWithCodeRequest);
            return Ok(result);
        }
        /// <summary>
        /// Doviz kaydı silinir
        /// </summary>
        [HttpDelete]
        [SwaggerOperation(Summary = "Döviz silinir", Description = "Bir Döviz silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Döviz başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteCurrency(DeleteCurrencyRequest deleteCurrencyRequest)
        {
            // With [ApiController], a complex parameter without a source attribute binds from the
            // body. This DELETE therefore expects a JSON body, unlike the company deletes, which
            // read query values.
            var result = await _sender.Send(deleteCurrencyRequest);
            return Ok(result);
        }

        /// <summary>
        /// Yeni Doviz kaydı oluşturulurur
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Doviz oluştur", Description = "Yeni bir Doviz oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Doviz başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CreateCurrency(CreateCurrencyRequest createCurrencyRequest)
        {
            // A completed Send is reported through Ok with the handler's result. The 400 listed
            // above comes from [ApiController] model validation, not from this method.
            var result = await _sender.Send(createCurrencyRequest);
            return Ok(result);
        }

    }
}
