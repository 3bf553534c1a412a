/*
 * Exposes customer-account operations as HTTP endpoints, and each endpoint hands its input to
 * MediatR and returns what comes back. Every action follows the same path. ASP.NET Core binds a
 * request object from the query string or the JSON body. The action passes that object to the
 * injected ISender, and MediatR dispatches it to the one handler registered for that request type.
 * The handler's result is then returned as a 200 JSON response. The controller holds no state
 * besides the sender, so actions are independent, can run concurrently and need no particular call
 * order. Any business rules and data access are reached only through the dispatched handlers; none
 * of them appear in this class.
 */
using ZensaRo.Application.Features.Customer.CreateCustomer;
using ZensaRo.Application.Features.Customer.CreateCustomerCode;
using ZensaRo.Application.Features.Customer.CreateCustomerPaymentNote;
using ZensaRo.Application.Features.Customer.CreateCustomerRoute;
using ZensaRo.Application.Features.Customer.CreateCustomerTransaction;
using ZensaRo.Application.Features.Customer.CreateCustomerTransfer;
using ZensaRo.Application.Features.Customer.CustomerTransactionSave;
using ZensaRo.Application.Features.Customer.DeleteCustomer;
using ZensaRo.Application.Features.Customer.DeleteCustomerBankAccounts;
using ZensaRo.Application.Features.Customer.DeleteCustomerCompanyEmployees;
using ZensaRo.Application.Features.Customer.DeleteCustomerGuarantorDelete;
using ZensaRo.Application.Features.Customer.DeleteCustomerNotes;
using ZensaRo.Application.Features.Customer.DeleteCustomerPaymentNote;
using ZensaRo.Application.Features.Customer.DeleteCustomerProducts;
using ZensaRo.Application.Features.Customer.DeleteCustomerRoute;
using ZensaRo.Application.Features.Customer.DeleteCustomerTransaction;
using ZensaRo.Application.Features.Customer.GetCustomer;
using ZensaRo.Application.Features.Customer.GetCustomerBalanceProcedure;
using ZensaRo.Application.Features.Customer.GetCustomerBalances;
using ZensaRo.Application.Features.Customer.GetCustomerBankAccountInformation;
using ZensaRo.Application.Features.Customer.GetCustomerBankAccounts;
using ZensaRo.Application.Features.Customer.GetCustomerCompanyEmployees;
using ZensaRo.Application.Features.Customer.GetCustomerDocuments;
using ZensaRo.Application.Features.Customer.GetCustomerGeneralInformation;
using ZensaRo.Application.Features.Customer.GetCustomerList;
using ZensaRo.Application.Features.Customer.GetCustomerNotes;
using ZensaRo.Application.Features.Customer.GetCustomerOrderRecordGet;
using ZensaRo.Application.Features.Customer.GetCustomerPaymentNotes;
using ZensaRo.Application.Features.Customer.GetCustomerPrivateFieldInformation;
using ZensaRo.Application.Features.Customer.GetCustomerProducts;
using ZensaRo.Application.Features.Customer.GetCustomerRoute;
using ZensaRo.Application.Features.Customer.GetCustomerTransaction;
using ZensaRo.Application.Features.Customer.GetCustomerTransactionDescription;
using ZensaRo.Application.Features.Customer.GetCustomerTransactionList;
using ZensaRo.Application.Features.Customer.GetCustomerTransactionListForExcel;
using ZensaRo.Application.Features.Customer.GetCustomerTransactionProcedure;
using ZensaRo.Application.Features.Customer.GetCustomerTransferTransaction;
using ZensaRo.Application.Features.Customer.GetCustomerWithCustomerID;
using ZensaRo.Application.Features.Customer.TopCreditorsList;
using ZensaRo.Application.Features.Customer.TopDebtorsList;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Api.Controllers
{
    /// <summary>
    /// These class-level attributes apply to every action below. Callers must be authenticated and
    /// in the "Cari" role before any action body runs. URLs take the form
    /// api/Customer/{MethodName}, so renaming a method changes its public URL. Output is limited to
    /// JSON. [ApiController] makes complex parameters that have no source attribute bind from the
    /// JSON body. By default it also rejects requests with invalid model state with a 400 before
    /// the action runs.
    /// </summary>
    [SwaggerTag("Kasa modülü ile ilgili işlemleri içerir.")]
    [ApiController]
    [Authorize(Roles = "Cari")] // Genel erişim için token gerekli
    [Route("api/[controller]/[action]")]
    [Produces("application/json")]
    public class CustomerController : BaseController
    {
        /// <summary>
        /// This is the controller's only dependency, and every action sends its request through it.
        /// It is assigned once in the constructor and never reassigned afterwards.
        /// </summary>
        readonly ISender _sender;
        /// <summary>
        /// The sender comes from dependency injection. The controller neither creates nor disposes
        /// it, so its lifetime is managed by the container.
        /// </summary>
        public CustomerController(ISender sender)
        {
            _sender = sender;
        }


        /// <summary>
        /// Cari Banka Hesap Bilgilerini Getirir.
        /// </summary>
        /// <param name="getCustomerBankAccountInformationRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Banka Hesap Bilgilerini Getir", Description = "Id ve HesapMı Filtrelesine Cari Banka Hesap Bilgilerini Getirir.")]
        [SwaggerResponse(200, "Id ve HesapMı Filtrelesine Göre Cari Banka Hesap Bilgilerini Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerBankAccountInformation([FromQuery] GetCustomerBankAccountInformationRequest getCustomerBankAccountInformationRequest)
        {
            // Query-string keys bind onto the request's properties by name, case-insensitively.
            // Unknown keys are ignored, and missing keys leave a property at its default. MediatR
            // then picks the handler from the request's runtime type. A new endpoint therefore
            // needs both a request type and a registered handler for it; with no handler
            // registered, Send throws.
            var response = await _sender.Send(getCustomerBankAccountInformationRequest);
            // Ok wraps the handler's result whatever it contains, so this action never chooses a
            // non-200 status itself. Any other status comes from authorization, from model
            // binding, or from an exception escaping Send, and no action in this class catches
            // exceptions.
            return Ok(response);
        }



        /// <summary>
        /// Yeni bir Cari oluşturmak için gerekli bilgileri giriniz.
        /// </summary>
        /// <param name="createCustomerRequest"></param>
        /// <returns></returns>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Cari oluştur", Description = "Yeni bir Cari oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Cari başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]

        public async Task<IActionResult> CreateCustomer([FromBody] CreateCustomerRequest createCustomerRequest)
        {
            // The explicit [FromBody] means the new customer's data must arrive as a JSON body in
            // the POST. By default an empty or unparsable body fails binding and yields a 400
            // before this line is reached.
            var response = await _sender.Send(createCustomerRequest);
            // The handler's response is returned as is. No Created status or Location header is
            // added, so a successful create looks like 200 to callers.
            return Ok(response);
        }

        /// <summary>
        /// Cari Id Filtresine Göre Cari Genel Bilgilerini Bilgilerini Getirir.
        /// </summary>
        /// <param name="getCustomerGeneralInformationRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Genel Bilgilerini Getir", Description = "Id Filtrelesine Cari Genel Bilgilerini Bilgilerini Getirir.")]
        [SwaggerResponse(200, "Id Filtrelesine Göre Cari Genel Bilgilerini Bilgilerini Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerGeneralInformation([FromQuery] GetCustomerGeneralInformationRequest getCustomerGeneralInformationRequest)
        {
            // This is the usual GET pattern. The filter arrives in the query string, for example
            // ?Key=5 where Key is a property of the request type, and is forwarded unchanged. This
            // action does no lookup, defaulting or range check of its own.
            var response = await _sender.Send(getCustomerGeneralInformationRequest);
            return Ok(response);
        }

        /// <summary>
        /// Cari Id Filtresine Göre Cari Firma Calisanlari Bilgilerini Getirir.
        /// </summary>
        /// <param name="getCustomerCompanyEmployeesRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Firma Calisanlari Genel Bilgilerini Getir", Description = "Id Filtrelesine Cari Firma Calisanlari Bilgilerini Getirir.")]
        [SwaggerResponse(200, "Id Filtrelesine Göre Cari Firma Calisanlari Bilgilerini Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerCompanyEmployees([FromQuery] GetCustomerCompanyEmployeesRequest getCustomerCompanyEmployeesRequest)
        {
            // Company employees are read through their own request type and therefore through
            // their own handler. The JSON shape callers receive is defined entirely by that
            // handler's response type.
            var response = await _sender.Send(getCustomerCompanyEmployeesRequest);
            return Ok(response);
        }

        /// <summary>
        /// Cari Id Filtresine Göre Cari Notları Bilgilerini Getirir.
        /// </summary>
        /// <param name="getCustomerNotesRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Notları Bilgilerini Getir", Description = "Id Filtrelesine Cari Notları Bilgilerini Getirir.")]
        [SwaggerResponse(200, "Id Filtrelesine Göre Cari Genel Notları Bilgilerini Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerNotes([FromQuery] GetCustomerNotesRequest getCustomerNotesRequest)
        {
            // Notes are served by a request type separate from the general-information request.
            // That handler can change without affecting the other customer sections exposed by
            // this controller.
            var response = await _sender.Send(getCustomerNotesRequest);
            return Ok(response);
        }

        /// <summary>
        /// Cari Id Filtresine Göre Cari Banka Hesaplari Bilgilerini Getirir.
        /// </summary>
        /// <param name="getCustomerBankAccountsRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Banka Hesaplari Bilgilerini Getir", Description = "Id Filtrelesine Cari Banka Hesaplari Bilgilerini Bilgilerini Getirir.")]
        [SwaggerResponse(200, "Id Filtrelesine Göre Cari Banka Hesaplari Bilgilerini Bilgilerini Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerBankAccounts([FromQuery] GetCustomerBankAccountsRequest getCustomerBankAccountsRequest)
        {
            // This is distinct from GetCustomerBankAccountInformation above. It uses a different
            // request type and so reaches a different handler, even though both return
            // bank-account data for a customer.
            var response = await _sender.Send(getCustomerBankAccountsRequest);
            return Ok(response);
        }

        /// <summary>
        /// Cari Id Filtresine Göre Cari Ürünlerini Bilgilerini Getirir.
        /// </summary>
        /// <param name="getCustomerProductsRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Ürünlerini Getir", Description = "Id Filtrelesine Cari Ürünlerini Bilgilerini Getirir.")]
        [SwaggerResponse(200, "Id Filtrelesine Göre Cari Ürünlerini Bilgilerini Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerProducts([FromQuery] GetCustomerProductsRequest getCustomerProductsRequest)
        {
            // Products follow the same bind-and-forward path. Nothing here filters, sorts or pages
            // the result; whatever ordering exists comes from the handler.
            var response = await _sender.Send(getCustomerProductsRequest);
            return Ok(response);
        }


        /// <summary>
        /// Cari Id Filtresine Göre Cari Belgelerini Bilgilerini Getirir.
        /// </summary>
        /// <param name="getCustomerDocumentsRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Belgelerini Getir", Description = "Id Filtrelesine Cari Belgelerini Bilgilerini Getirir.")]
        [SwaggerResponse(200, "Id Filtrelesine Göre Cari Belgelerini Bilgilerini Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerDocuments([FromQuery] GetCustomerDocumentsRequest getCustomerDocumentsRequest)
        {
            // Documents come back inside the same JSON envelope as every other action. This action
            // returns an object through Ok and does not stream file content itself.
            var response = await _sender.Send(getCustomerDocumentsRequest);
            return Ok(response);
        }

        /// <summary>
        ///  Cari Id Filtresine Göre Cari Nakit Bakiyesini Bilgilerini Getirir.
        /// </summary>
        /// <param name="getCustomerBalancesCashRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Nakit Bakiyesini Getir", Description = "Id Filtrelesine Cari Nakit Bakiyesini Bilgilerini Getirir.")]
        [SwaggerResponse(200, "Id Filtrelesine Göre Cari Nakit Bakiyesini Bilgilerini Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerBalancesCash([FromQuery] GetCustomerBalancesCashRequest getCustomerBalancesCashRequest)
        {
            // The cash balance and the general balance served by the next action are separate
            // request types routed to separate handlers. This controller performs no arithmetic on
            // either result.
            var response = await _sender.Send(getCustomerBalancesCashRequest);
            return Ok(response);
        }


        /// <summary>
        ///  Cari Id Filtresine Göre Cari Bakiyesini Bilgilerini Getirir.
        /// </summary>
        /// <param name="getCustomerBalancesRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Bakiyesini Getir", Description = "Id Filtrelesine Cari Bakiyesini Bilgilerini Getirir.")]
        [SwaggerResponse(200, "Id Filtrelesine Göre Cari Bakiyesini Bilgilerini Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerBalances([FromQuery] GetCustomerBalancesRequest getCustomerBalancesRequest)
        {
            // The balance result is passed through untouched. Any sign convention for debit or
            // credit is decided by the handler, not here.
            var response = await _sender.Send(getCustomerBalancesRequest);
            return Ok(response);
        }

        /// <summary>
        /// Cari Id Filtresine Göre Cari Ozel Alan Bilgilerini Getirir.
        /// </summary>
        /// <param name="getCustomerPrivateFieldInformationRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Ozel Alan Bilgilerini Getir", Description = "Id Filtrelesine Cari Ozel Alan Bilgilerini Getirir.")]
        [SwaggerResponse(200, "Id Filtrelesine Göre Cari Ozel Alan Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerPrivateFieldInformation([FromQuery] GetCustomerPrivateFieldInformationRequest getCustomerPrivateFieldInformationRequest)
        {
            // Private-field information is fetched with the same query-bound request. If the query
            // omits its filter, the handler receives the request with default property values.
            var response = await _sender.Send(getCustomerPrivateFieldInformationRequest);
            return Ok(response);
        }

        /// <summary>
        /// Cari Id Filtresine Göre Cari Ödeme Not Bilgilerini Getirir.
        /// </summary>
        /// <param name="getCustomerPaymentNotesRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Ödeme Not Bilgilerini Getir", Description = "Id Filtrelesine Cari Ödeme Not Bilgilerini Getirir.")]
        [SwaggerResponse(200, "Id Filtrelesine Göre Cari Ödeme Not Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerPaymentNotes([FromQuery] GetCustomerPaymentNotesRequest getCustomerPaymentNotesRequest)
        {
            // Payment notes are read here. Creating one goes through CreateCustomerPaymentNote,
            // and deleting one goes through DeleteCustomerPaymentNote; each uses its own request
            // type.
            var response = await _sender.Send(getCustomerPaymentNotesRequest);
            return Ok(response);
        }

  
        /// <summary>
        /// Bir Cari silmek için gerekli bilgileri giriniz.
        /// </summary>
        /// <param name="deleteCustomerRequest"></param>
        /// <returns></returns>
        [HttpDelete]
        [SwaggerOperation(Summary = "Cari silinir", Description = "Bir Cari silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Cari başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteCustomer(DeleteCustomerRequest deleteCustomerRequest)
        {
            // The parameter has no source attribute and is a complex type, so [ApiController]
            // binds it from the JSON body. Callers must therefore send a body with this DELETE
            // rather than query parameters.
            var response = await _sender.Send(deleteCustomerRequest);
            return Ok(response);
        }


        /// <summary>
        /// Cari Id Filtresine Göre Cari Önceki Ve Sonra ki Cari Id Bilgilerini Getirir.
        /// </summary>
        /// <param name="getCustomerOrderRecordGetRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Önceki Ve Sonra ki Cari Bilgilerini Getir", Description = "Id Filtrelesine Göre Cari Önceki Ve Sonra ki Cari Id Bilgilerini Getirir.")]
        [SwaggerResponse(200, "Id Filtrelesine Göre Cari Önceki Ve Sonra ki Cari Id Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerOrderRecord([FromQuery] GetCustomerOrderRecordGetRequest getCustomerOrderRecordGetRequest)
        {
            // The handler works out the neighbouring records from the given filter. This action
            // forwards the filter and returns whatever previous and next values the handler
            // produces.
            var response = await _sender.Send(getCustomerOrderRecordGetRequest);
            return Ok(response);
        }


        /// <summary>
        /// Bir Cari Firma Çalışan silmek için gerekli bilgileri giriniz.
        /// </summary>
        /// <param name="deleteCustomerCompanyEmployeesRequest"></param>
        /// <returns></returns>
        [HttpDelete]
        [SwaggerOperation(Summary = "Cari Firma Çalışan silinir", Description = "Bir Cari Firma Çalışan silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Cari Firma Çalışan başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteCustomerCompanyEmployees(DeleteCustomerCompanyEmployeesRequest deleteCustomerCompanyEmployeesRequest)
        {
            // Like the other deletes, this one binds its request from the JSON body by inference.
            // Sending the identifiers in the query string leaves the body empty, and binding then
            // fails by default.
            var response = await _sender.Send(deleteCustomerCompanyEmployeesRequest);
            return Ok(response);
        }

        /// <summary>
        /// Yeni bir Cari Kodu oluşturmak için gerekli bilgileri giriniz.
        /// </summary>
        /// <param name="createCustomerCodeRequest"></param>
        /// <returns></returns>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Cari Kodu oluştur", Description = "Yeni bir Cari Kodu oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Cari Kodu başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]

        public async Task<IActionResult> CreateCustomerCode(CreateCustomerCodeRequest createCustomerCodeRequest)
        {
            // The request is a complex type without an attribute, so it binds from the body here
            // too. The result is the same as the explicit [FromBody] on CreateCustomer.
            var response = await _sender.Send(createCustomerCodeRequest);
            return Ok(response);
        }

        /// <summary>
        /// CariKodu Filtresine Göre Cari Bilgilerini Getirir.
        /// </summary>
        /// <param name="getCustomerRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Bilgilerini Getir", Description = "CariKodu Filtrelesine Göre Cari Bilgilerini Getirir.")]
        [SwaggerResponse(200, "CariKodu Filtrelesine Göre Cari Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomer([FromQuery] GetCustomerRequest getCustomerRequest)
        {
            // This looks a customer up by its code. The lookup by numeric identifier is the
            // separate GetCustomerWithCustomerID action, and each has its own request type and
            // handler.
            var response = await _sender.Send(getCustomerRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bir Cari Notunu silmek için gerekli bilgileri giriniz.
        /// </summary>
        /// <param name="deleteCustomerNotesRequest"></param>
        /// <returns></returns>
        [HttpDelete]
        [SwaggerOperation(Summary = "Cari Notu silinir", Description = "Bir Cari Notunu silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Cari Notu başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteCustomerNotes(DeleteCustomerNotesRequest deleteCustomerNotesRequest)
        {
            // Deleting a note sends only the request's contents to the handler. Which note is
            // removed, and what happens when it does not exist, is decided there.
            var response = await _sender.Send(deleteCustomerNotesRequest);
            return Ok(response);
        }


        /// <summary>
        /// Bir Cari Banka Hesap silmek için gerekli bilgileri giriniz.
        /// </summary>
        /// <param name="deleteCustomerBankAccountsRequest"></param>
        /// <returns></returns>
        [HttpDelete]
        [SwaggerOperation(Summary = "Cari Banka Hesap silinir", Description = "Bir Cari Banka Hesap silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Cari Banka Hesap başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteCustomerBankAccounts(DeleteCustomerBankAccountsRequest deleteCustomerBankAccountsRequest)
        {
            // A bank-account delete is forwarded as is. This action reports 200 as long as Send
            // completes without throwing, whatever the response says.
            var response = await _sender.Send(deleteCustomerBankAccountsRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bir Cari Ürünleri silmek için gerekli bilgileri giriniz.
        /// </summary>
        /// <param name="deleteCustomerProductsRequest"></param>
        /// <returns></returns>
        [HttpDelete]
        [SwaggerOperation(Summary = "Cari Ürünleri silinir", Description = "Bir Cari Ürünleri silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Cari Ürünleri başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteCustomerProducts(DeleteCustomerProductsRequest deleteCustomerProductsRequest)
        {
            // Product deletion uses the same body-bound DELETE pattern. Identifiers must come in
            // the JSON body.
            var response = await _sender.Send(deleteCustomerProductsRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bir Cari Kefil silmek için gerekli bilgileri giriniz.
        /// </summary>
        /// <param name="deleteCustomerGuarantorRequest"></param>
        /// <returns></returns>
        [HttpDelete]
        [SwaggerOperation(Summary = "Cari Kefil silinir", Description = "Bir Cari Kefil silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Cari Kefil başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteCustomerGuarantor(DeleteCustomerGuarantorRequest deleteCustomerGuarantorRequest)
        {
            // Guarantor deletion is dispatched by the runtime type of
            // DeleteCustomerGuarantorRequest to the handler registered for that type.
            var response = await _sender.Send(deleteCustomerGuarantorRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bir Cari Ödeme Notu silmek için gerekli bilgileri giriniz.
        /// </summary>
        /// <param name="deleteCustomerPaymentNoteRequest"></param>
        /// <returns></returns>
        [HttpDelete]
        [SwaggerOperation(Summary = "Cari Ödeme Notu silinir", Description = "Bir Cari Ödeme Notu silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Cari Ödeme Notu başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteCustomerPaymentNote(DeleteCustomerPaymentNoteRequest deleteCustomerPaymentNoteRequest)
        {
            // MediatR selects the handler from the request object's type alone, so this reaches
            // the payment-note handler (p_CariOdemeNotuSil).
            var response = await _sender.Send(deleteCustomerPaymentNoteRequest);
            return Ok(response);
        }

        /// <summary>
        /// Yeni bir Cari Ödeme Notu oluşturmak için gerekli bilgileri giriniz.
        /// </summary>
        /// <param name="createCustomerPaymentNoteRequest"></param>
        /// <returns></returns>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Cari Ödeme Notu oluştur", Description = "Yeni bir Cari Ödeme Notu oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Cari Ödeme Notu başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]

        public async Task<IActionResult> CreateCustomerPaymentNote(CreateCustomerPaymentNoteRequest createCustomerPaymentNoteRequest)
        {
            // The new payment note is bound from the JSON body by inference and passed to its
            // handler unchanged.
            var response = await _sender.Send(createCustomerPaymentNoteRequest);
            return Ok(response);
        }

        /// <summary>
        /// RefNo Filtresine Göre Cari Virman Hareket Bilgilerini Getirir.
        /// </summary>
        /// <param name="getCustomerTransferTransactionRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Virman Hareket Bilgilerini Getir", Description = "RefNo Filtrelesine Göre Cari Virman Hareket Bilgilerini Getirir.")]
        [SwaggerResponse(200, "RefNo Filtrelesine Göre Cari Virman Hareket Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerTransferTransaction([FromQuery] GetCustomerTransferTransactionRequest getCustomerTransferTransactionRequest)
        {
            // Transfer transactions are looked up by the reference-number filter carried in the
            // query string. The action neither parses nor validates that value.
            var response = await _sender.Send(getCustomerTransferTransactionRequest);
            return Ok(response);
        }

        /// <summary>
        /// Ref No ya göre carihareket Id bulunur ya da direk carihareketId bilgisi ile Bir Cari Hareketi silmek için gerekli bilgileri giriniz.
        /// </summary>
        /// <param name="deleteCustomerTransactionRequest"></param>
        /// <returns></returns>
        [HttpDelete]
        [SwaggerOperation(Summary = "Cari Hareketi silinir", Description = "Ref No ya göre carihareket Id bulunur ya da direk carihareketId bilgisi ile Bir Cari Hareketi silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Cari Hareketi başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteCustomerTransaction(DeleteCustomerTransactionRequest deleteCustomerTransactionRequest)
        {
            // Whether the transaction is found by reference number or by its own identifier is
            // decided inside the handler. This action does not inspect the request to choose
            // between the two.
            var response = await _sender.Send(deleteCustomerTransactionRequest);
            return Ok(response);
        }


        /// <summary>
        /// Yeni bir Cari Hareketi oluşturmak için gerekli bilgileri giriniz.
        /// </summary>
        /// <param name="createCustomerTransactionRequest"></param>
        /// <returns></returns>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Cari Hareketi oluştur", Description = "Yeni bir Cari Hareketi oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Cari Hareketi başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]

        public async Task<IActionResult> CreateCustomerTransaction(CreateCustomerTransactionRequest createCustomerTransactionRequest)
        {
            // The new transaction is bound from the JSON body by inference. Any balance effects
            // come from the handler, not from this controller.
            var response = await _sender.Send(createCustomerTransactionRequest);
            return Ok(response);
        }

        /// <summary>
        /// Yeni bir Cari Virman oluşturmak için gerekli bilgileri giriniz.
        /// </summary>
        /// <param name="createCustomerTransferRequest"></param>
        /// <returns></returns>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Cari Virman oluştur", Description = "Yeni bir Cari Virman oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Cari Virman başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]

        public async Task<IActionResult> CreateCustomerTransfer([FromBody] CreateCustomerTransferRequest createCustomerTransferRequest)
        {
            // The explicit [FromBody] matches the inferred binding of the other POST actions. A
            // transfer's data must arrive as JSON in the body.
            var response = await _sender.Send(createCustomerTransferRequest);
            return Ok(response);
        }

        /// <summary>
        /// Cari Hareket Açıklamalarını Bilgilerini Getirir.
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Hareket Açıklamalarını Bilgilerini Getir", Description = "Cari Hareket Açıklamalarını Bilgilerini Getirir.")]
        [SwaggerResponse(200, "Cari Hareket Açıklamalarını Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerTransactionDescription()
        {
            // This action takes no input. A fresh, empty GetCustomerTransactionDescriptionRequest
            // is built on every call, so the handler always receives the same parameterless
            // request.
            var response = await _sender.Send(new GetCustomerTransactionDescriptionRequest());
            return Ok(response);
        }

        /// <summary>
        /// Cari Hareketlerini Bilgilerini Getirir.
        /// </summary>
        /// <param name="getCustomerTransactionRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Hareketlerini Bilgilerini Getir", Description = "Cari Hareketlerini Bilgilerini Getirir.")]
        [SwaggerResponse(200, "Cari Hareketlerini Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerTransaction([FromQuery] GetCustomerTransactionRequest getCustomerTransactionRequest)
        {
            // Transaction details are read with query-bound filters. Any missing filter reaches
            // the handler as the property's default value.
            var response = await _sender.Send(getCustomerTransactionRequest);
            return Ok(response);
        }

        /// <summary>
        /// Yeni bir Cari Hareketi Kaydetme oluşturmak için gerekli bilgileri giriniz.
        /// </summary>
        /// <param name="customerTransactionSaveRequest"></param>
        /// <returns></returns>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Cari Hareketi Kaydetme oluştur", Description = "Yeni bir Cari Hareketi Kaydetme oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Cari Hareketi Kaydetme başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CustomerTransactionSave(CustomerTransactionSaveRequest customerTransactionSaveRequest)
        {
            // This is a POST whose request binds from the body by inference. It uses a request
            // type separate from CreateCustomerTransaction, so it is handled independently.
            var response = await _sender.Send(customerTransactionSaveRequest);
            return Ok(response);
        }

        /// <summary>
        ///  CariId filtresi ile Cari Bakiye Bilgilerini Getirir.
        /// </summary>
        /// <param name="getCustomerBalanceProcedureRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Bakiye Bilgilerini Getir", Description = "CariId filtresi ile Cari Bakiye Bilgilerini Getirir.")]
        [SwaggerResponse(200, "CariId filtresi ile Cari Bakiye Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerBalanceProcedure([FromQuery] GetCustomerBalanceProcedureRequest getCustomerBalanceProcedureRequest)
        {
            // The balance is fetched by customer identifier from the query string. This request
            // type is separate from GetCustomerBalances and GetCustomerBalancesCash, so each of
            // the three can return a different shape.
            var response = await _sender.Send(getCustomerBalanceProcedureRequest);
            return Ok(response);
        }

        /// <summary>
        ///  CariHareketleriID filtresi ile Cari Hareketlerini Bilgilerini Getirir.
        /// </summary>
        /// <param name="getCustomerTransactionProcedureRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Hareket Bilgilerini Getir", Description = "CariHareketleriID filtresi ile Cari Hareketlerini Bilgilerini Getirir.")]
        [SwaggerResponse(200, "CariHareketleriID filtresi ile Cari Hareketlerini Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerTransactionProcedure([FromQuery] GetCustomerTransactionProcedureRequest getCustomerTransactionProcedureRequest)
        {
            // Transaction details are looked up by the transaction identifier given in the query
            // string and returned as the handler produces them.
            var response = await _sender.Send(getCustomerTransactionProcedureRequest);
            return Ok(response);
        }

        /// <summary>
        /// Cari Listesi Bilgilerini Getirir.
        /// </summary>
        /// <param name="GetCustomerListRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Listesi Bilgilerini Getir", Description = "Cari Listesi Bilgilerini Getirir.")]
        [SwaggerResponse(200, " Cari Listesi Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerList([FromQuery] GetCustomerListRequest GetCustomerListRequest)
        {
            // List filters, and any paging values the request type carries, bind from the query
            // string. Query keys match the request's property names, and the parameter's own name
            // does not have to appear as a prefix.
            var response = await _sender.Send(GetCustomerListRequest);
            return Ok(response);
        }

        /// <summary>
        /// Cari Hareket Listesi Bilgilerini Getirir.
        /// </summary>
        /// <param name="getCustomerTransactionListRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Hareket Listesi Bilgilerini Getir", Description = "Cari Hareket Listesi Bilgilerini Getirir.")]
        [SwaggerResponse(200, " Cari Hareket Listesi Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerTransactionList([FromQuery] GetCustomerTransactionListRequest getCustomerTransactionListRequest)
        {
            // The transaction list is forwarded with its query filters. Paging, ordering and
            // totals are whatever the handler applies.
            var response = await _sender.Send(getCustomerTransactionListRequest);
            return Ok(response);
        }


        /// <summary>
        /// Cari hareket listesini Excel aktarımı için tek sorguda (sayfalanmadan) getirir. Ağır view yerine hafif sorgu kullanır.
        /// </summary>
        /// <param name="getCustomerTransactionListForExcelRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Hareket Listesini Excel İçin Getir", Description = "Cari hareket listesini Excel aktarımı için tek sorguda (sayfalanmadan) getirir. Ağır view yerine hafif sorgu kullanır.")]
        [SwaggerResponse(200, "Cari Hareket Listesi Excel İçin Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerTransactionListForExcel([FromQuery] GetCustomerTransactionListForExcelRequest getCustomerTransactionListForExcelRequest)
        {
            // This action adds no paging or size limit of its own, so the whole handler result
            // goes back in a single JSON response. Send is called without a cancellation token,
            // which means the default token is used. An aborted HTTP request is therefore not
            // signalled to the handler through this call.
            var response = await _sender.Send(getCustomerTransactionListForExcelRequest);
            return Ok(response);
        }


        /// <summary>
        /// Cari Id Filtrelesine Göre Cari Bilgilerini Getirir.
        /// </summary>
        /// <param name="getCustomerWithCustomerIDRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Id ye göre Cari Bilgilerini Getir", Description = "Cari Id Filtrelesine Göre Cari Bilgilerini Getirir.")]
        [SwaggerResponse(200, "Cari Id Filtrelesine Göre Cari Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerWithCustomerID([FromQuery] GetCustomerWithCustomerIDRequest getCustomerWithCustomerIDRequest)
        {
            // This is the lookup by customer identifier. It runs in parallel with GetCustomer,
            // which filters by customer code, and each action reaches its own handler.
            var response = await _sender.Send(getCustomerWithCustomerIDRequest);
            return Ok(response);
        }

        /// <summary>
        /// Kullanıcı ve Güne Filtrelesine Göre Cari Rut Bilgilerini Getirir.
        /// </summary>
        /// <param name="getCustomerRouteRequest"></param>
        /// <returns></returns>
        [HttpGet]
        [SwaggerOperation(Summary = "Kullanıcı ve Güne göre Cari Rut Bilgilerini Getir", Description = "Kullanıcı ve Güne Filtrelesine Göre Cari Rut Bilgilerini Getirir.")]
        [SwaggerResponse(200, "Kullanıcı ve Güne Filtrelesine Göre Cari Rut Bilgilerini Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerRoute([FromQuery] GetCustomerRouteRequest getCustomerRouteRequest)
        {
            // The route filter, a user and a day, comes from the query string. With a key missing,
            // the handler receives that property at its default value.
            var response = await _sender.Send(getCustomerRouteRequest);
            return Ok(response);
        }

        /// <summary>
        /// Kullanıcı ve Gün bilgisi ile Bir Cari Rut Listesi silmek için gerekli bilgileri giriniz.
        /// </summary>
        /// <param name="deleteCustomerRouteRequest"></param>
        /// <returns></returns>
        [HttpDelete]
        [SwaggerOperation(Summary = "Cari Rut Listesi silinir", Description = "Kullanıcı ve Gün bilgisi ile Bir Cari Rut Listesi silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Cari Rut Listesi başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteCustomerRoute(DeleteCustomerRouteRequest deleteCustomerRouteRequest)
        {
            // Route deletion binds its user-and-day request from the JSON body by inference. A
            // caller sending these values in the query string would leave the body empty.
            var response = await _sender.Send(deleteCustomerRouteRequest);
            return Ok(response);
        }

        /// <summary>
        /// Yeni bir Cari Rut oluşturmak için gerekli bilgileri giriniz.
        /// </summary>
        /// <param name="createCustomerRouteRequest"></param>
        /// <returns></returns>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Cari Rut oluştur", Description = "Yeni bir Cari Rut oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Cari Rut başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CreateCustomerRoute(CreateCustomerRouteRequest createCustomerRouteRequest)
        {
            // The new route entry is bound from the body by inference and handed to its handler.
            // The response is returned as 200 whatever it contains.
            var response = await _sender.Send(createCustomerRouteRequest);
            return Ok(response);
        }

        /// <summary>
        /// En yüksek borcu olan carilerin sayfalanmış listesi döner.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "En çok borçlular listesi", Description = "En yüksek borcu olan carilerin sayfalanmış listesi döner.")]
        [SwaggerResponse(200, "Başarılı.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> TopDebtorsList([FromQuery] TopDebtorsListRequest request)
        {
            // The parameter is named request rather than after its type. Binding still works
            // because query keys without a prefix fall back to matching the request's property
            // names. Ranking and paging are done by the handler.
            var response = await _sender.Send(request);
            return Ok(response);
        }

        /// <summary>
        /// En yüksek alacağı olan carilerin sayfalanmış listesi döner.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "En çok alacaklılar listesi", Description = "En yüksek alacağı olan carilerin sayfalanmış listesi döner.")]
        [SwaggerResponse(200, "Başarılı.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> TopCreditorsList([FromQuery] TopCreditorsListRequest request)
        {
            // This mirrors TopDebtorsList with its own request type, so the creditor ranking and
            // its paging are decided entirely by the creditor handler.
            var response = await _sender.Send(request);
            return Ok(response);
        }

    }
}
