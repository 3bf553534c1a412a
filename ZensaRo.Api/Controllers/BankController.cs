/*
 * Exposes the banking operations as HTTP endpoints that hold no logic of their own. Each action
 * takes one request object and hands it to MediatR through the injected sender. GET actions bind
 * that object from the query string, and POST and DELETE actions bind it from the JSON body. The
 * action then returns whatever the matching handler produces as a 200 response. The class-level
 * attributes decide role checks, routing, automatic model validation and the JSON content type
 * once for every action. The only state is the sender field, set once per controller instance.
 */
using ZensaRo.Api.Controllers;
using ZensaRo.Application.Features.Bank.BankTransactions;
using ZensaRo.Application.Features.Bank.BankTransferEFTTransactions;
using ZensaRo.Application.Features.Bank.BulkCheckPromissoryNote;
using ZensaRo.Application.Features.Bank.CheckBillList;
using ZensaRo.Application.Features.Bank.CheckBillProcess;
using ZensaRo.Application.Features.Bank.CheckNoteTransactions;
using ZensaRo.Application.Features.Bank.CreateBank;
using ZensaRo.Application.Features.Bank.CreateBankAccount;
using ZensaRo.Application.Features.Bank.CreateBankBranch;
using ZensaRo.Application.Features.Bank.CreateBankCheck;
using ZensaRo.Application.Features.Bank.CreateBankCreditCard;
using ZensaRo.Application.Features.Bank.CreateBankPOS;
using ZensaRo.Application.Features.Bank.DeleteBank;
using ZensaRo.Application.Features.Bank.DeleteBankAccount;
using ZensaRo.Application.Features.Bank.DeleteBankBranch;
using ZensaRo.Application.Features.Bank.DeleteBankCheck;
using ZensaRo.Application.Features.Bank.DeleteBankCreditCard;
using ZensaRo.Application.Features.Bank.DeleteBankPOS;
using ZensaRo.Application.Features.Bank.GetBankAccount;
using ZensaRo.Application.Features.Bank.GetBankAccountInformation;
using ZensaRo.Application.Features.Bank.GetBankAccountInformationWithCode;
using ZensaRo.Application.Features.Bank.GetBankAccounts_Full;
using ZensaRo.Application.Features.Bank.GetBankAccountsFullWithVadesiz;
using ZensaRo.Application.Features.Bank.GetBankActionReport;
using ZensaRo.Application.Features.Bank.GetBankBranch;
using ZensaRo.Application.Features.Bank.GetBankBranchWithFilterBranch;
using ZensaRo.Application.Features.Bank.GetBankCreditCard;
using ZensaRo.Application.Features.Bank.GetBanks;
using ZensaRo.Application.Features.Bank.GetBankHEVTransactions;
using ZensaRo.Application.Features.Bank.GetBankPOS;
using ZensaRo.Application.Features.Bank.GetBankTransaction;
using ZensaRo.Application.Features.Bank.GetBringChecksandBills;
using ZensaRo.Application.Features.Bank.GetCheckBillTransactions;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using System.Threading.Tasks;

namespace ZensaRo.Api.Controllers
{
    /// <summary>
    /// ApiController sends an automatic 400 problem response when the bound model fails validation,
    /// before the action runs, which matches the documented 400 entries. It also makes complex
    /// parameters without a source attribute bind from the request body. The role check rejects
    /// users without the Banka role before any action runs. Route builds each URL from the
    /// controller and method names, so GetBanks is served at api/Bank/GetBanks and renaming a
    /// method changes its public URL.
    /// </summary>
    [ApiController]
    [Authorize(Roles = "Banka")]
    [Route("api/[controller]/[action]")]
    [Produces("application/json")]
    [SwaggerTag("Banka modülü ile ilgili işlemleri içerir.")]
    public class BankController : BaseController
    {
        /// <summary>
        /// MediatR sender used by every action to dispatch its request; it is assigned only in the
        /// constructor and is the only field the actions read.
        /// </summary>
        private ISender _sender;
        /// <summary>
        /// The sender comes from dependency injection, and ASP.NET Core creates a new controller
        /// for each request by default, so each request gets its own instance holding it.
        /// </summary>
        public BankController(ISender sender)
        {
            this._sender = sender;
        }

        /// <summary>
        /// Takes no parameters and creates a fresh empty GetBankAccountsFullRequest per call, so
        /// query string values are ignored and the result depends only on what the handler reads
        /// itself.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Banka Full Hesaplari Getirir", Description = "Banka Full Hesaplari Getirir")]
        [SwaggerResponse(200, "Banka Full Hesaplari Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetBankAccountsFull()
        {
            // Send resolves the single handler registered for this request type and throws if none
            // is registered. No cancellation token is passed, so the handler keeps running even if
            // the client disconnects.
            var response = await _sender.Send(new GetBankAccountsFullRequest());
            // Ok wraps the handler's result in a 200 JSON response; a null result is turned into
            // an empty 204 by the default output formatters.
            return Ok(response);
        }

        /// <summary>
        /// Same kind of list as GetBankAccountsFull but with caller-supplied values. Each public
        /// property of the request binds from the query key of the same name, and a missing key
        /// leaves the property at its default, which the handler receives unchanged.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(
            Summary = "Banka Full Hesaplari Getirir (Vadesiz filtreli)",
            Description = "p_BankaHesaplariGetir_Full prosedürünü @Vadesiz parametresi ile çalıştırır."
        )]
        [SwaggerResponse(200, "Banka Full Hesaplari Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetBankAccountsFullWithVadesiz([FromQuery] GetBankAccountsFullWithVadesizRequest request)
        {
            // The bound request is passed through as is, so any defaulting or checking of Vadesiz
            // happens beyond this action.
            var response = await _sender.Send(request);
            return Ok(response);
        }

        /// <summary>
        /// Parameterless like GetBankAccountsFull, so it also ignores anything in the query string.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Banka Hesaplari Getirir", Description = "Banka Hesaplari Getirir")]
        [SwaggerResponse(200, "Banka Hesaplari Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetBanks()
        {
            var response = await _sender.Send(new GetBanksRequest());
            return Ok(response);
        }

        /// <summary>
        /// CreateBankRequest has no source attribute, so under ApiController it is read from the
        /// JSON body. A missing body, or one that cannot be bound, yields a 400 without reaching
        /// the handler.
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Banka oluştur", Description = "Yeni bir Banka oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Banka başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CreateBank(CreateBankRequest createBankRequest)
        {
            // The action always answers 200 for whatever the handler returns; any success or
            // failure information inside the result is left for the client to read.
            var response = await _sender.Send(createBankRequest);
            return Ok(response);
        }

        /// <summary>
        /// The request is inferred from the body, not the query string, so callers must send the
        /// identifying data as a JSON body on the DELETE call to api/Bank/DeleteBank.
        /// </summary>
        [HttpDelete]
        [SwaggerOperation(Summary = "Banka silinir", Description = "Bir banka silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Banka başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteBank(DeleteBankRequest deleteBankRequest)
        {
            var response = await _sender.Send(deleteBankRequest);
            return Ok(response);
        }

        /// <summary>
        /// Binds CreateBankBranchRequest from the JSON body in the same way as CreateBank.
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Banka Şube oluştur", Description = "Yeni bir Banka Şubesi oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Banka Şubesi başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CreateBankBranch(CreateBankBranchRequest createBankBranchRequest)
        {
            var response = await _sender.Send(createBankBranchRequest);
            return Ok(response);
        }

        /// <summary>
        /// Like DeleteBank, this DELETE reads its request from the body.
        /// </summary>
        [HttpDelete]
        [SwaggerOperation(Summary = "Banka Şube silinir", Description = "Bir banka şubesi silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Banka Şubesi başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteBankBranch(DeleteBankBranchRequest deleteBankBranchRequest)
        {
            var response = await _sender.Send(deleteBankBranchRequest);
            return Ok(response);
        }

        /// <summary>
        /// FromQuery binds each property of GetBankBranchRequest from a query parameter of the same
        /// name, so any filter the handler applies comes only from the URL.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Banka Sube Bilgilerini Getirir", Description = "Banka Sube Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Banka Sube Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetBankBranch([FromQuery] GetBankBranchRequest getBankBranchRequest)
        {
            var response = await _sender.Send(getBankBranchRequest);
            return Ok(response);
        }

        /// <summary>
        /// Account creation reads its request from the JSON body at api/Bank/CreateBankAccount; the
        /// delete and read actions for accounts follow.
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Banka Hesabı oluştur", Description = "Yeni bir Banka Hesabı oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Banka Hesabı başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CreateBankAccount(CreateBankAccountRequest createBankAccountRequest)
        {
            var response = await _sender.Send(createBankAccountRequest);
            return Ok(response);
        }

        /// <summary>
        /// Body-bound DELETE; a request without a body gets a 400 before Send.
        /// </summary>
        [HttpDelete]
        [SwaggerOperation(Summary = "Banka Hesabı silinir", Description = "Bir banka Hesabı silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Banka Hesabı başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteBankAccount(DeleteBankAccountRequest deleteBankAccountRequest)
        {
            var response = await _sender.Send(deleteBankAccountRequest);
            return Ok(response);
        }

        /// <summary>
        /// Reads account data using query parameters only; properties without a matching key stay
        /// at their defaults.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Banka Hesap Bilgilerini Getirir", Description = "Banka Hesap Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Banka Hesap Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetBankAccount([FromQuery] GetBankAccountRequest getBankAccountRequest)
        {
            var response = await _sender.Send(getBankAccountRequest);
            return Ok(response);
        }

        /// <summary>
        /// Check creation binds from the JSON body; removal goes through DeleteBankCheck further
        /// down, which also reads its request from the body.
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Banka Çeki oluştur", Description = "Yeni bir Banka Çeki oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Banka Çeki başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CreateBankCheck(CreateBankCheckRequest createBankCheckRequest)
        {
            var response = await _sender.Send(createBankCheckRequest);
            return Ok(response);
        }

        /// <summary>
        /// Terminal records are created here, read through GetBankPOS and removed through
        /// DeleteBankPOS, each reachable at the URL named after its method.
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Banka POS oluştur", Description = "Yeni bir Banka POS oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Banka POS başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CreateBankPOS(CreateBankPOSRequest createBankPOSRequest)
        {
            var response = await _sender.Send(createBankPOSRequest);
            return Ok(response);
        }

        /// <summary>
        /// Query-bound lookup for the terminal records created by CreateBankPOS.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Banka POS Bilgilerini Getirir", Description = "Banka POS Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Banka Hesap POS Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetBankPOS([FromQuery] GetBankPOSRequest getBankPOSRequest)
        {
            var response = await _sender.Send(getBankPOSRequest);
            return Ok(response);
        }

        /// <summary>
        /// Credit card records are created from the JSON body, read through GetBankCreditCard with
        /// query parameters, and removed through DeleteBankCreditCard with a body.
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Banka Kredi Kartı oluştur", Description = "Yeni bir Banka Kredi Kartı oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Banka Kredi Kartı başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CreateBankCreditCard(CreateBankCreditCardRequest createBankCreditCardRequest)
        {
            var response = await _sender.Send(createBankCreditCardRequest);
            return Ok(response);
        }


        [HttpGet]
        [SwaggerOperation(Summary = "Banka Kredi Kartı Bilgilerini Getirir", Description = "Banka Kredi Kartı Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Banka Hesap Kredi Kartı Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetBankCreditCard([FromQuery] GetBankCreditCardRequest getBankCreditCardRequest)
        {
            var response = await _sender.Send(getBankCreditCardRequest);
            return Ok(response);
        }
        /// <summary>
        /// Branch lookup with the filters named in its summary; all come from the query string, and
        /// an omitted filter binds to the property's default rather than failing.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Banka Sube Bilgilerini Id ve Sube Kodu Filtresi Getirir", Description = "Banka Sube Bilgilerini Id ve Sube Kodu Filtresi Getirir")]
        [SwaggerResponse(200, "Banka Sube Bilgileri Id ve Sube Kodu Filtresi Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetBankBranchWithFilterBranch([FromQuery] GetBankBranchWithFilterBranchRequest getBankBranchWithFilterBranchRequest)
        {
            var response = await _sender.Send(getBankBranchWithFilterBranchRequest);
            return Ok(response);
        }

        /// <summary>
        /// The report's parameters come only from the query string, so the whole request must fit
        /// in the URL.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Banka Hareket Raporu Bilgilerini Getirir", Description = "Banka Hareket Raporu Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Banka Hareket Raporu Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetBankActionReport([FromQuery] GetBankActionReportRequest getBankActionReportRequest)
        {
            var response = await _sender.Send(getBankActionReportRequest);
            return Ok(response);
        }

        /// <summary>
        /// The route segment is BankTransferEFTTransactions even though the summary speaks of HEV
        /// movements. The request is inferred from the body, and the list of HEV movements is read
        /// through GetBankHEVTransactions.
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Banka HEV Hareketleri oluştur", Description = "Yeni bir Banka HEV Hareketleri oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Banka HEV Hareketleri başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> BankTransferEFTTransactions(BankTransferEFTTransactionsRequest bankTransferEFTTransactionsRequest)
        {
            var response = await _sender.Send(bankTransferEFTTransactionsRequest);
            return Ok(response);
        }

        /// <summary>
        /// The URL follows the method name GetBankAccountInformation, not the request type
        /// GetBankAccountsInformationRequest.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Banka Hesap Bilgisi Bilgilerini Getirir", Description = "Banka Hesap Bilgisi ID ile Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Banka Hesap Bilgisi Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetBankAccountInformation([FromQuery] GetBankAccountsInformationRequest getBankAccountsInformationRequest)
        {
            var response = await _sender.Send(getBankAccountsInformationRequest);
            return Ok(response);
        }

        /// <summary>
        /// Query-bound listing of the movements posted through BankTransferEFTTransactions.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Banka HEV Hareketleri Bilgilerini Getirir", Description = "Banka HEV Hareketleri Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Banka HEV Hareketleri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetBankHEVTransactions([FromQuery] GetBankHEVTransactionsRequest getBankHEVTransactionsRequest)
        {
            var response = await _sender.Send(getBankHEVTransactionsRequest);
            return Ok(response);
        }

        /// <summary>
        /// Same kind of account information as GetBankAccountInformation but looked up by account
        /// code; both bind their request from the query string.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Banka Hesap Bilgisi Bilgilerini Getirir", Description = "Banka Hesap Bilgisi Hesap Kodu ile Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Banka Hesap Bilgisi Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetBankAccountInformationWithCode([FromQuery] GetBankAccountsInformationWithCodeRequest getBankAccountsInformationWithCodeRequest)
        {
            var response = await _sender.Send(getBankAccountsInformationWithCodeRequest);
            return Ok(response);
        }

        /// <summary>
        /// The explicit FromBody has the same effect as the inference used by CreateBank: a missing
        /// or malformed JSON body gets a 400 before Send.
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Banka Hareketleri oluştur", Description = "Yeni bir Banka Hareketleri oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Banka Hareketleri başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> BankTransactions([FromBody] BankTransactionsRequest bankTransactionsRequest)
        {
            var response = await _sender.Send(bankTransactionsRequest);
            return Ok(response);
        }

        /// <summary>
        /// Served at api/Bank/GetBankTransactions although the request type is
        /// GetBankTransactionRequest; the list of movements posted by BankTransactions is read here
        /// with query filters.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Banka Hareketleri Bilgilerini Getirir", Description = "Id Filtresine Göre Banka Hareketleri Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Id Filtresine Göre Banka Hareketleri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetBankTransactions([FromQuery] GetBankTransactionRequest getBankTransactionRequest)
        {
            var response = await _sender.Send(getBankTransactionRequest);
            return Ok(response);
        }

        /// <summary>
        /// Body-bound DELETE like the other delete actions; the handler receives the whole
        /// deserialized request.
        /// </summary>
        [HttpDelete]
        [SwaggerOperation(Summary = "Banka Çek Hesabı silinir", Description = "Bir banka Çek Hesabı silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Banka Çek Hesabı başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteBankCheck(DeleteBankCheckRequest deleteBankCheckRequest)
        {
            var response = await _sender.Send(deleteBankCheckRequest);
            return Ok(response);
        }

        /// <summary>
        /// Removes a terminal record; the identifying data must be in the JSON body, not the URL.
        /// </summary>
        [HttpDelete]
        [SwaggerOperation(Summary = "Banka POS Hesabı silinir", Description = "Bir banka POS Hesabı silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Banka POS Hesabı başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteBankPOS(DeleteBankPOSRequest deleteBankPOSRequest)
        {
            var response = await _sender.Send(deleteBankPOSRequest);
            return Ok(response);
        }
  
        /// <summary>
        /// Removes a credit card record, with the request read from the DELETE body.
        /// </summary>
        [HttpDelete]
        [SwaggerOperation(Summary = "Banka Kredi Kartı Hesabı silinir", Description = "Bir banka Kredi Kartı Hesabı silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Banka Kredi Kartı Hesabı başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteBankCreditCard(DeleteBankCreditCardRequest deleteBankCreditCardRequest)
        {
            var response = await _sender.Send(deleteBankCreditCardRequest);
            return Ok(response);
        }

        /// <summary>
        /// The action name GetCheckBillList differs from the request type CheckBillListRequest;
        /// every filter is taken from the query string.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Çek Senet Listesi Bilgilerini Getirir", Description = "Filtrelere Göre Çek Senet Listesi Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Filtrelere Göre Çek Senet Listesi Hareketleri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCheckBillList([FromQuery] CheckBillListRequest checkBillListRequest)
        {
            var response = await _sender.Send(checkBillListRequest);
            return Ok(response);
        }

        /// <summary>
        /// Check and note processing reads its request from the JSON body because of the explicit
        /// FromBody.
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Cek Senet İşlemleri oluştur", Description = "Yeni bir Cek Senet İşlemleri oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Cek Senet İşlemleri başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CheckBillProcess([FromBody] CheckBillProcessRequest checkBillProcessRequest)
        {
            var response = await _sender.Send(checkBillProcessRequest);
            return Ok(response);
        }

        /// <summary>
        /// Movements for checks and notes, bound from the JSON body; a body that fails binding
        /// never reaches the handler.
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Cek Senet Hareket İşlemleri oluştur", Description = "Yeni bir Cek Senet Hareket İşlemleri oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Cek Senet Hareket İşlemleri başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CheckNoteTransactions([FromBody] CheckNoteTransactionsRequest checkNoteTransactionsRequest)
        {
            var response = await _sender.Send(checkNoteTransactionsRequest);
            return Ok(response);
        }


        /// <summary>
        /// One body carries the whole bulk request and is deserialized and validated before Send.
        /// If any nested item fails model validation, the entire request is rejected with 400 and
        /// the handler sees nothing.
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Toplu Cek Senet Hareket İşlemleri oluştur", Description = "Yeni bir Toplu Cek Senet Hareket İşlemleri oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Toplu Cek Senet Hareket İşlemleri başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> BulkCheckPromissoryNote([FromBody] BulkCheckPromissoryNoteRequest bulkCheckPromissoryNoteRequest)
        {
            var response = await _sender.Send(bulkCheckPromissoryNoteRequest);
            return Ok(response);
        }

        /// <summary>
        /// Query-bound lookup of checks and notes by the filters in the request type.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Çek Senet Bilgilerini Getirir", Description = "Filtrelere Göre Çek Senet Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Filtrelere Göre Çek Senet Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetBringChecksandBills([FromQuery]GetBringChecksandBillsRequest getBringChecksandBillsRequest)
        {
            var response = await _sender.Send(getBringChecksandBillsRequest);
            return Ok(response);
        }

        /// <summary>
        /// Query-bound list of check and note operations.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Çek Senet Islemleri Bilgilerini Getirir", Description = "Filtrelere Göre Çek Senet Islemleri Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Filtrelere Göre Çek Senet Islemleri Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCheckBillTransactions([FromQuery]GetCheckBillTransactionsRequest getCheckBillTransactionsRequest)
        {
            // As in every action, handler exceptions are not caught here and leave the action
            // unchanged.
            var response = await _sender.Send(getCheckBillTransactionsRequest);
            return Ok(response);
        }
    }
}
