/*
 * Records a warehouse-to-warehouse stock transfer as one document header plus, for each request
 * line, an outgoing and an incoming stock movement row with their serial numbers. Handle first
 * checks three permission flags, reads the stock module parameters from p_StokParametreleri into
 * GenelParametre and, when DepoKullan is set, requires both warehouse ids on every line. It then
 * reads the user's claims and, inside a Serializable transaction delegate, saves the header with
 * p_fat_FaturaKaydet and uses its id to tie together each line's stock card check, the two
 * p_dt_StokHareketiKaydet rows sharing one link id, and the serial saves or deletes. The header id
 * is returned as WarehouseTransferId, and any exception in Handle's try block becomes a Fail
 * response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Parameters;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Stock.WarehouseTransferProcessing
{
    /// <summary>
    /// Handles a WarehouseTransferProcessingRequest through MediatR and answers with a Response
    /// wrapping the saved header id; per-request user values live in locals inside Handle, so the
    /// handler itself holds only the injected services.
    /// </summary>
    public class WarehouseTransferProcessingRequestHandler : IRequestHandler<WarehouseTransferProcessingRequest, Models.Response<WarehouseTransferProcessingResponse>>
    {
        /// <summary>
        /// Runs every stored procedure here: the parameter query, the header save, both movement
        /// saves per line, the serial save and delete calls, and the transaction wrapper that holds
        /// the writes.
        /// </summary>
        private IStoredProcedureRepository _storedProcedureRepository;
        /// <summary>
        /// Used once per line to delete movements by link id and to load the stock card that must
        /// pass its checks before anything for that line is saved.
        /// </summary>
        private IStockRepository _stockRepository;
        /// <summary>
        /// Used only to delete the already saved header by its id when a stock card check fails,
        /// just before the matching exception is thrown.
        /// </summary>
        private IInvoiceRepository _invoiceRepository;
        private UserPermissionService _permission;
        /// <summary>
        /// Gives access to the current HTTP user, whose claims supply the user name, id, full name
        /// and branch read before the writes start.
        /// </summary>
        private readonly IHttpContextAccessor _httpContextAccessor;


        public WarehouseTransferProcessingRequestHandler(IStoredProcedureRepository storedProcedureRepository, IStockRepository stockRepository, IInvoiceRepository invoiceRepository, UserPermissionService permission, IHttpContextAccessor contextAccessor)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _stockRepository = stockRepository;
            _invoiceRepository = invoiceRepository;
            _permission = permission;
            _httpContextAccessor = contextAccessor;
        }

        public async Task<Models.Response<WarehouseTransferProcessingResponse>> Handle(WarehouseTransferProcessingRequest request, CancellationToken cancellationToken)
        {
            // Filled from claims only after the checks pass and captured by the transaction
            // delegate; _UserName is sent as @KayitYapanKullanici on every save and as User on the
            // p_StokSeriSil calls, and _branchId is the header's fallback branch and every
            // outgoing row's branch.
            string _UserName;
            string? _userId;
            string _fullName;
            string _branchId;
            try
            {
                // Stok, StokStokHareketiKaydet and Depo are each compared with false, and the
                // first one equal to false throws ForbiddenException; the catch at the end turns
                // that into a Fail response instead of letting it leave the handler.
                if (_permission.UserPermissions.Stok == false)
                {
                    throw new ForbiddenException();
                }

                if (_permission.UserPermissions.StokStokHareketiKaydet == false)
                {
                    throw new ForbiddenException();
                }

                if (_permission.UserPermissions.Depo == false)
                {
                    throw new ForbiddenException();
                }

                // The only filter sent to p_StokParametreleri is Modul set to Stok; each returned
                // row is a name and value pair that the switch below maps onto GenelParametre.
                var parametersPc = new Dictionary<string, object>();

                parametersPc.Add("Modul", "Stok");

                var stokParamResult = await _storedProcedureRepository.ExecuteQueryAsync<Models.Parameter.Entity.Parametre>("p_StokParametreleri", parametersPc);


                // Starts from the type's own defaults, so a parameter missing from the result,
                // with an empty value or with a name not listed in the switch keeps whatever
                // default GenelParametre gives it.
                GenelParametre GenelParametre = new();

                foreach (var param in stokParamResult.Data)
                {
                    var deger = param.Deger?.ToString(); // null kontrolü yap

                    // Null and empty values skip the switch entirely, so they never reach
                    // Convert.ToChar and leave the matching property at its default.
                    if (!string.IsNullOrEmpty(deger))
                    {
                        switch (param.ParametreAdi)
                        {
                            case "StokKodu_Barkod_AynıYap":
                                break;
                            case "OndalikFiyat":
                                // Builds a standard .NET numeric format string from the digit
                                // count: a stored value of 2 gives N2, a number format with two
                                // decimals.
                                GenelParametre.Ondalik = "N" + deger;
                                break;
                            case "StokKodunuOtomatikVer":
                                // Kept as the raw character rather than a bool. Convert.ToChar on
                                // a string needs exactly one character, so a two-character value
                                // throws FormatException and the whole request ends as a Fail
                                // response.
                                GenelParametre.StokKodunuOtomatikVer = Convert.ToChar(deger);
                                break;
                            case "Varsayilan_EksiBakiyedeDurdur":
                                // Flag parameters become true only when the single character is E;
                                // any other single character, such as X, gives false.
                                GenelParametre.Varsayilan_EksiBakiyedeDurdur = Convert.ToChar(deger) == 'E';
                                break;
                            case "Varsayilan_EksiBakiyeUyarisi":
                                GenelParametre.Varsayilan_EksiBakiyeUyarisi = Convert.ToChar(deger) == 'E';
                                break;
                            case "Varsayilan_LimitAsimindaDurdur":
                                GenelParametre.Varsayilan_LimitAsimindaDurdur = Convert.ToChar(deger) == 'E';
                                break;
                            case "Varsayilan_LimitAsimindaUyar":
                                GenelParametre.Varsayilan_LimitAsimindaUyar = Convert.ToChar(deger) == 'E';
                                break;
                            case "VarsayilanOlcuBirimi":
                                // Text parameters such as the default unit and the default VAT
                                // rate are stored as strings without conversion.
                                GenelParametre.Varsayilan_OlcuBirimi = deger;
                                break;
                            case "BarkoduOtomatikVer":
                                GenelParametre.BarkodKodunuOtomatikVer = Convert.ToChar(deger) == 'E';
                                break;
                            case "SeriTakibi":
                                GenelParametre.SeriTakibi = Convert.ToChar(deger) == 'E';
                                break;
                            case "VarsayilanKdvOrani":
                                GenelParametre.VarsayilanKdvOrani = deger;
                                break;
                            case "DepoKullan":
                                // This flag alone decides whether the per-line warehouse check
                                // below runs.
                                GenelParametre.DepoKullan = Convert.ToChar(deger) == 'E';
                                break;
                            default:
                                break;
                        }
                    }
                }

                if (GenelParametre.DepoKullan)
                {
                    // Every line is checked before any write, so one line missing either warehouse
                    // id throws before the header is saved; both sides use the same message, so it
                    // does not say which id was missing.
                    foreach (var item in request.stockTransactionLists)
                    {
                        if (string.IsNullOrEmpty(item.InWarehouseID))
                        {
                            throw new PleaseEnterAWarehouseIdException("Lütfen Depo Bilgilerini giriniz.");
                        }

                        if (string.IsNullOrEmpty(item.OutWarehouseID))
                        {
                            throw new PleaseEnterAWarehouseIdException("Lütfen Depo Bilgilerini giriniz.");
                        }
                    }
                }

                // The claim branch read here is the header's fallback branch and is stamped on
                // every outgoing movement row.
                _UserName = _httpContextAccessor.HttpContext.User.GetUserName();
                _userId = _httpContextAccessor.HttpContext.User.GetUserIdValue();
                _fullName = _httpContextAccessor.HttpContext.User.GetFullName();
                _branchId = _httpContextAccessor.HttpContext.User.GetBranchId();

                // Everything inside this delegate is handed to ExecuteInTransactionAsync with
                // Serializable isolation and the caller's cancellation token; the delegate's
                // return value is what Handle returns on success.
                var result = await _storedProcedureRepository.ExecuteInTransactionAsync(
                    async transaction =>
                    {
                        // InvoiceTime is optional; when given it must parse as a TimeSpan, so
                        // 14:30 becomes 14:30:00, while an unparseable string throws
                        // FormatException and ends the request as a Fail response.
                        TimeSpan? invoiceTimeOnly = null;
                        if (!string.IsNullOrEmpty(request.InvoiceTime))
                        {
                            invoiceTimeOnly = TimeSpan.Parse(request.InvoiceTime);
                        }

                        // Header parameters for p_fat_FaturaKaydet, with request nulls replaced:
                        // -1 for ids, empty text, 0 for amounts and false for flags, except
                        // StokHareketineIslensin, which falls back to true; GroupCode1ID and
                        // GroupCode2ID have no fallback. BranchID 7 sends 7, while null or -1
                        // sends the claim branch. Dates pass through ToShortDateString and
                        // Convert.ToDateTime, keeping the day and dropping the time, so 15:42
                        // becomes 00:00 of that day; a null due date falls back to the invoice
                        // date, then today. Entries after the blank line are fixed values.
                        var invoiceParameters = new Dictionary<string, object> {
                                { "@FaturaID", request.InvoiceID ?? -1 },
                                { "@SubeID", request.BranchID.HasValue && request.BranchID != -1 ? (object)request.BranchID : _branchId },
                                { "@FaturaTuru", request.InvoiceTypeCode ?? "DT" },
                                { "@FaturaTipi", request.InvoiceKind ?? "T" },
                                { "@FaturaNo", request.InvoiceNumber ?? String.Empty },
                                { "@FaturaTarihi", ParamHelpers.DateTime2(Convert.ToDateTime((request.InvoiceDate??DateTime.Now).ToShortDateString())) },
                                { "@FaturaSaati", invoiceTimeOnly ?? TimeSpan.Parse(DateTime.Now.ToShortTimeString()) },
                                { "@VadeGunu", request.DueDay ?? 0 },
                                { "@VadeTarihi", ParamHelpers.DateTime2(Convert.ToDateTime((request.DueDate ?? request.InvoiceDate ?? DateTime.Now).ToShortDateString())) },
                                { "@AK", request.AK ?? "A" },
                                { "@GrupKodu1ID", request.GroupCode1ID },
                                { "@GrupKodu2ID", request.GroupCode2ID },
                                { "@Muhasebelestirilmis", request.PostedToAccounting ?? false },
                                { "@FaturasiKesilmis", request.InvoiceIssued ?? false },
                                { "@FaturasiIptal", request.InvoiceCancelled ?? false },
                                { "@CariHareketineIslensin", request.ProcessCustomerTransaction ?? false },
                                { "@StokHareketineIslensin", request.ProcessStockTransaction ?? true },
                                { "@IskontoTutari", request.DiscountAmount ?? 0m },
                                { "@IskontoOrani", request.DiscountRate ?? 0m },
                                { "@Dovizli", request.IsForeignCurrency ?? false },
                                { "@DovizVarsayilanID", request.DefaultCurrencyID ?? string.Empty },
                                { "@DovizVarsayilanKur", request.DefaultCurrencyRate ?? 0m },
                                { "@Toplam", request.Total ?? 0m },
                                { "@AraToplam", request.SubTotal ?? 0m },
                                { "@SatirIskontosu", request.LineDiscount ?? 0m },
                                { "@HesaplananKdv", request.CalculatedVAT ?? 0m },
                                { "@AltIskonto", request.BottomDiscount ?? 0m },
                                { "@TevkifatTutari", request.WithholdingAmount ?? 0m },
                                { "@ToplamIskonto", request.TotalDiscount ?? 0m },
                                { "@OdenecekKdv", request.PayableVAT ?? 0m },
                                { "@GenelToplam", request.GrandTotal ?? 0m },
                                { "@PlasiyerID", request.SalesRepID ?? -1 },
                                { "@CariID", request.CustomerID ?? -1 },
                                { "@CariIsim", request.CustomerName ?? string.Empty },
                                { "@CariAdres", request.CustomerAddress ?? string.Empty },
                                { "@CariVergiDairesi", request.CustomerTaxOffice ?? string.Empty },
                                { "@CariVergiNumarasi", request.CustomerTaxNumber ?? string.Empty },
                                { "@CariTelefon", request.CustomerPhone ?? string.Empty },
                                { "@CariCepTelefonu", request.CustomerMobilePhone ?? string.Empty },
                                { "@CariIlce", request.CustomerDistrict ?? string.Empty },
                                { "@CariIl", request.CustomerCity ?? string.Empty },
                                { "@CariUlke", request.CustomerCountry ?? string.Empty },
                                { "@TeslimCariID", request.DeliveryCustomerID ?? -1 },
                                { "@TeslimCariIsim", request.DeliveryCustomerName ?? string.Empty },
                                { "@TeslimCariAdres", request.DeliveryCustomerAddress ?? string.Empty },
                                { "@TeslimCariIlce", request.DeliveryCustomerDistrict ?? string.Empty },
                                { "@TeslimCariIl", request.DeliveryCustomerCity ?? string.Empty },
                                { "@TeslimCariUlke", request.DeliveryCustomerCountry ?? string.Empty },
                                { "@TeslimCariTelefon", request.DeliveryCustomerPhone ?? string.Empty },
                                { "@TeslimCariCepTelefonu", request.DeliveryCustomerMobilePhone ?? string.Empty },
                                { "@Aciklama1", request.Note1 ?? string.Empty },
                                { "@Aciklama2", request.Note2 ?? string.Empty },
                                { "@Aciklama3", request.Note3 ?? string.Empty },
                                { "@Aciklama4", request.Note4 ?? string.Empty },
                                { "@Aciklama5", request.Note5 ?? string.Empty },
                                { "@Aciklama6", request.Note6 ?? string.Empty },
                                { "@KayitYapanKullanici", _UserName },
                                { "@GelenIrsaliye", request.IncomingDispatch ?? false },
                                { "@Gecici", request.Temporary ?? false },
                                { "@GeciciID", request.TemporaryID ?? 0 },
                                { "@dtKalemler", ParamHelpers.VarBinary(null) },
                                { "@dtFaturaKapali", ParamHelpers.VarBinary(null) },

                                { "@EkKesintiler", 0 },
                                { "@OtvTutari", 0 },
                                { "@CariDovizHareketineIsle", false },
                                { "@Yuvarlama", ParamHelpers.DecimalNumber(0,18,2) },
                                { "@G_BirimFiyat", ParamHelpers.DecimalNumber(0,18,8) },
                                { "@G_FiyatAktar", ParamHelpers.NVarChar("Satış 1", 50) },
                                { "@G_FiyatOran", ParamHelpers.DecimalNumber(0,18,8) },
                                { "@G_FiyatOranArttir", 1 },
                                { "@G_IskontoOrani1", ParamHelpers.DecimalNumber(0,18,7) },
                                { "@G_IskontoOrani2", ParamHelpers.DecimalNumber(0,18,7) },
                                { "@G_IskontoOrani3", ParamHelpers.DecimalNumber(0,18,7) },
                                { "@G_IskontoOrani4", ParamHelpers.DecimalNumber(0,18,7) },
                                { "@G_IskontoOrani5", ParamHelpers.DecimalNumber(0,18,7) },
                                { "@G_IskontoOrani6", ParamHelpers.DecimalNumber(0,18,7) },
                                { "@G_IskontoTutari1", ParamHelpers.DecimalNumber(0,18,8) },
                                { "@G_IskontoTutari2", ParamHelpers.DecimalNumber(0,18,8) },
                                { "@G_IskontoTutari3", ParamHelpers.DecimalNumber(0,18,8) },
                                { "@G_IskontoTutari4", ParamHelpers.DecimalNumber(0,18,8) },
                                { "@G_IskontoTutari5", ParamHelpers.DecimalNumber(0,18,8) },
                                { "@G_IskontoTutari6", ParamHelpers.DecimalNumber(0,18,8) },
                                { "@G_OzelIskonto", ParamHelpers.DecimalNumber(0,18,8) },
                                { "@G_OzelIskontoTutar", ParamHelpers.DecimalNumber(0,18,8) },
                                { "@BaglantiBelgeNo", ParamHelpers.NVarChar(string.Empty,50) },
                                { "@ETTN", ParamHelpers.NVarChar(string.Empty,250) },
                                { "@GibBelgeTipi", ParamHelpers.NVarChar(string.Empty,50) },
                                { "@GibBelgeTuru", ParamHelpers.NVarChar(string.Empty,50) },
                                { "@GibBelgeNo", ParamHelpers.NVarChar(string.Empty,250) },
                                { "@GibPostaKutusu", ParamHelpers.NVarChar(string.Empty,250) },
                                { "@GibGonderimTipi", ParamHelpers.NVarChar(string.Empty,50) },
                                { "@HarcamaBirimiVergiNo", ParamHelpers.NVarChar(string.Empty,11) },
                                { "@GibBelge", ParamHelpers.NVarChar(string.Empty,50) },
                                { "@UlkeKod", ParamHelpers.NVarChar(string.Empty,5) },
                                { "@OdemeBilgisiGonder", ParamHelpers.BooleanBit(null) },
                                { "@OdemeTarihi",ParamHelpers.DateTime2(null) },
                                { "@OdemeSekli", ParamHelpers.NVarChar(string.Empty,250) },
                                { "@OdemeKodu", ParamHelpers.NVarChar(string.Empty,3) },
                                { "@OdemeKanali",ParamHelpers.NVarChar(string.Empty,150) },
                                { "@OdemeHesapNo", ParamHelpers.NVarChar(string.Empty,30) },
                                { "@EBelge", ParamHelpers.BooleanBit(null) },
                                { "@DovizliEFaturaGonder", ParamHelpers.BooleanBit(null) },
                                { "@InternetSatisWebAdresi", ParamHelpers.NVarChar(string.Empty,50) },
                                { "@InternetSatisOdemeTarihi", ParamHelpers.DateTime2(null)  },
                                { "@InternetSatisOdemeSekli", ParamHelpers.NVarChar(string.Empty,50) },
                                { "@InternetSatisOdemeAraci", ParamHelpers.NVarChar(string.Empty,100) },
                                { "@InternetSatisGonderimTarihi", ParamHelpers.DateTime2(null) },
                                { "@InternetSatisTasiyanUnvan", ParamHelpers.NVarChar(string.Empty,150) },
                                { "@InternetSatisTasiyanVKN", ParamHelpers.NVarChar(string.Empty,11) }
                        };


                        // The header must exist before any line, since savedId ties every movement
                        // and serial row to it; the first value of the scalar result is its id,
                        // converted by Convert.ToInt32 so 42m gives 42, and an empty Data sequence
                        // makes First throw.
                        var masterResult = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_fat_FaturaKaydet", invoiceParameters);
                        int savedId = Convert.ToInt32((masterResult.Data.First()));

                        // Each request line becomes two movement rows, one out and one in, plus
                        // serial rows for each; lines are handled in order and the first exception
                        // stops the remaining lines.
                        foreach (var stockTransaction in request.stockTransactionLists)
                        {
                            // The link id is the line's ConnectionID when one is given, otherwise
                            // a new Guid, so both movement rows of one line are saved with the
                            // same @BaglantiID.
                            string guidBaglanti=string.Empty;
                            if (stockTransaction.ConnectionID== null)
                            {
                                guidBaglanti = Guid.NewGuid().ToString();
                            }
                            else
                            {
                                guidBaglanti = Convert.ToString(stockTransaction.ConnectionID);
                            }
                            // Called with the link id before this line's two rows are saved under
                            // that same id.
                            await _stockRepository.DeleteStockTransaction(guidBaglanti!);

                            // Loads the stock card for the line; only its first record is checked
                            // below, and its StokKod is sent as @StokID on both movement rows.
                            var resultstock = await _stockRepository.GetByStockIdAsync((Convert.ToInt32(stockTransaction.StockID)));

                            // Each failed card check first deletes the saved header by savedId and
                            // then throws; the outer catch turns the exception into a Fail
                            // response.
                            if (resultstock == null || resultstock.Count == 0)
                            {
                                await _invoiceRepository.InvoiceMasterDelete(savedId);
                                throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz Stok Kaydı bulunamadı.");
                            }

                            // To pass, the card needs Silindi false, Durumu true and StokKilitle
                            // false; a null in any of these three fields stops the line just as
                            // the failing value does.
                            if (resultstock.FirstOrDefault().Silindi == null || resultstock.FirstOrDefault().Silindi.Value)
                            {
                                await _invoiceRepository.InvoiceMasterDelete(savedId);
                                throw new GlobalException("Stok Kartının Silindi Durumunda Olduğundan Kayıt İşlemine Devam Edemezsiniz");
                            }
                            if (resultstock.FirstOrDefault().Durumu == null || resultstock.FirstOrDefault().Durumu.Value == false)
                            {
                                await _invoiceRepository.InvoiceMasterDelete(savedId);
                                throw new GlobalException("Stok Kartının Durumu Alanı False Olduğundan Kayıt İşlemine Devam Edemezsiniz");
                            }
                            if (resultstock.FirstOrDefault().StokKilitle == null || resultstock.FirstOrDefault().StokKilitle.Value == true)
                            {
                                await _invoiceRepository.InvoiceMasterDelete(savedId);
                                throw new GlobalException("Stok Kartının Durumu Alanı False Olduğundan Kayıt İşlemine Devam Edemezsiniz");
                            }
                            // Outgoing row: marked C, stamped with the claim branch and sent to
                            // the line's OutWarehouseID; every other field is copied unchanged
                            // from the line and matches the incoming row saved below.
                            var parameters = new Dictionary<string, object> {
                                { "@UstID", savedId },
                                { "@StokHareketleriID", stockTransaction.StockTransactionID },
                                { "@SubeID", _branchId },
                                { "@StokID", resultstock.FirstOrDefault().StokKod },
                                { "@StokIsim", stockTransaction.StockName },
                                { "@IslemTarihi", stockTransaction.TransactionDate },
                                { "@BelgeNo", stockTransaction.DocumentNo },
                                { "@BelgeTipi", stockTransaction.DocumentType },
                                { "@DepoID", stockTransaction.OutWarehouseID },
                                { "@Plasiyer", stockTransaction.SalesRepresentative  },
                                { "@GC", "C"},
                                { "@DepoTransferKodu", stockTransaction.WarehouseTransferCode },
                                { "@Miktar", stockTransaction.Quantity },
                                { "@Birim", stockTransaction.Unit },
                                { "@TemelMiktar", stockTransaction.BaseQuantity },
                                { "@TemelBirim", stockTransaction.BaseUnit },
                                { "@Fiyat", stockTransaction.Price },
                                { "@Tutar", stockTransaction.Amount },
                                { "@DovizFiyat", stockTransaction.CurrencyPrice },
                                { "@DovizID", stockTransaction.CurrencyID },
                                { "@DovizTutar", stockTransaction.CurrencyAmount },
                                { "@Aciklama", stockTransaction.Description },
                                { "@KayitYapanKullanici", _UserName  },
                                { "@Kur", stockTransaction.ExchangeRate },
                                { "@Kdv", stockTransaction.VatRate },
                                { "@KdvDahil", stockTransaction.VatIncluded },
                                { "@Iskonto1", stockTransaction.Discount1 },
                                { "@Iskonto2", stockTransaction.Discount2 },
                                { "@Iskonto3", stockTransaction.Discount3 },
                                { "@Iskonto4", stockTransaction.Discount4 },
                                { "@Iskonto5", stockTransaction.Discount5 },
                                { "@Iskonto6", stockTransaction.Discount6 },
                                { "@Vade", stockTransaction.Maturity },
                                { "@TevkifatPay", stockTransaction.WithholdingShare },
                                { "@TevkifatPayda", stockTransaction.WithholdingDenominator },
                                { "@Aciklama1", stockTransaction.Note1 },
                                { "@Aciklama2", stockTransaction.Note2 },
                                { "@Aciklama3", stockTransaction.Note3 },
                                { "@Aciklama4", stockTransaction.Note4 },
                                { "@KdvliBirimFiyat", stockTransaction.VatIncludedUnitPrice },
                                { "@KdvliTutar",  stockTransaction.VatIncludedAmount },
                                { "@IndirimliTutar", stockTransaction.DiscountedAmount },
                                { "@IndirimTutari", stockTransaction.DiscountAmount },
                                { "@KdvTutari", stockTransaction.VatAmount },
                                { "@Islenmis", stockTransaction.Processed},
                                { "@Sira", stockTransaction.OrderNo },
                                { "@Tip", "DT" },
                                { "@Seri", stockTransaction.Serial },
                                { "@BaglantiID", guidBaglanti },
                                { "@Barkod", stockTransaction.Barcode },
                                { "@KdvliIndirimliTutar", stockTransaction.VatIncludedDiscountedAmount }
                            };


                            // The id this returns becomes @HareketID for the serial rows saved in
                            // the loop that follows.
                            var transactionResult = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_dt_StokHareketiKaydet", parameters);
                            int savedTransferDetailId = Convert.ToInt32((transactionResult.Data.First()));
                            // Sums the Quantity of every saved serial across both serial loops, so
                            // a line with two serials of quantity 1 ends at 4 after the incoming
                            // pass.
                            decimal SeriKontrol = 0;
                            // Serials with a blank SerialNumber are skipped whether or not they
                            // are marked Deleted; others are saved against the outgoing row when
                            // not Deleted, or removed by ID through p_StokSeriSil when Deleted.
                            foreach (var item in stockTransaction.stockSeriesLists)
                            {
                                if (string.IsNullOrWhiteSpace(item.SerialNumber) == false)
                                {
                                    if (!item.Deleted)
                                    {
                                        SeriKontrol = SeriKontrol + item.Quantity;
                                        // Stock and warehouse come from the serial item's own
                                        // StockCode and WarehouseCode, not from the line's stock
                                        // card or warehouses, and GC is C to match the outgoing
                                        // row.
                                        Dictionary<string, object> dr = new Dictionary<string, object>()
                                        {
                                            { "@ID", item.ID},
                                            { "@StokID", item.StockCode },
                                            { "@HareketID", savedTransferDetailId },
                                            { "@UstID", savedId },
                                            { "@SeriNo", item.SerialNumber},
                                            { "@Tarih", item.RecordDate },
                                            { "@GC", "C"},
                                            { "@Miktar", item.Quantity },
                                            { "@Birim", item.Unit},
                                            { "@Aciklama1", item.Description1},
                                            { "@Aciklama2", item.Description2 },
                                            { "@Aciklama3", item.Description3 },
                                            { "@Aciklama4", item.Description4 },
                                            { "@KayitYapanKullanici", _UserName},

                                            { "@DepoID", item.WarehouseCode},

                                            { "@GuidID", item.GuidID != null ? item.GuidID : DBNull.Value },
                                        };

                                        // A result with IsSuccess false becomes a GlobalException
                                        // carrying the procedure's error message, which stops the
                                        // remaining serials and lines.
                                        var seriResult = await _storedProcedureRepository.ExecuteNonQueryAsync("p_fat_StokSeriKaydet", dr);
                                        if (!seriResult.IsSuccess)
                                            throw new GlobalException(seriResult.ErrorMessage);
                                    }
                                    else
                                    {
                                        // Deleting a serial needs only its ID and the current user
                                        // name.
                                        Dictionary<string, object> itemes = new Dictionary<string, object>()
                                        {
                                            { "ID", item.ID},
                                            { "User", _UserName},
                                        };

                                        var seriResult = await _storedProcedureRepository.ExecuteNonQueryAsync("p_StokSeriSil", itemes);
                                        if (!seriResult.IsSuccess)
                                            throw new GlobalException(seriResult.ErrorMessage);
                                    }
                                }
                            }

                            // Incoming row: marked G and sent to the line's InWarehouseID. Unlike
                            // the outgoing row, @SubeID comes from the line's own BranchID rather
                            // than the claim branch; the header id, link id and all other fields
                            // are the same as on the outgoing row.
                            var parameters2 = new Dictionary<string, object> {
                                { "@UstID", savedId },
                                { "@StokHareketleriID", stockTransaction.StockTransactionID },
                                { "@SubeID", stockTransaction.BranchID },
                                { "@StokID", resultstock.FirstOrDefault().StokKod },
                                { "@StokIsim", stockTransaction.StockName },
                                { "@IslemTarihi", stockTransaction.TransactionDate },
                                { "@BelgeNo", stockTransaction.DocumentNo },
                                { "@BelgeTipi", stockTransaction.DocumentType },
                                { "@DepoID", stockTransaction.InWarehouseID },
                                { "@Plasiyer", stockTransaction.SalesRepresentative  },
                                { "@GC", "G"},
                                { "@DepoTransferKodu", stockTransaction.WarehouseTransferCode },
                                { "@Miktar", stockTransaction.Quantity },
                                { "@Birim", stockTransaction.Unit },
                                { "@TemelMiktar", stockTransaction.BaseQuantity },
                                { "@TemelBirim", stockTransaction.BaseUnit },
                                { "@Fiyat", stockTransaction.Price },
                                { "@Tutar", stockTransaction.Amount },
                                { "@DovizFiyat", stockTransaction.CurrencyPrice },
                                { "@DovizID", stockTransaction.CurrencyID },
                                { "@DovizTutar", stockTransaction.CurrencyAmount },
                                { "@Aciklama", stockTransaction.Description },
                                { "@KayitYapanKullanici", _UserName  },
                                { "@Kur", stockTransaction.ExchangeRate },
                                { "@Kdv", stockTransaction.VatRate },
                                { "@KdvDahil", stockTransaction.VatIncluded },
                                { "@Iskonto1", stockTransaction.Discount1 },
                                { "@Iskonto2", stockTransaction.Discount2 },
                                { "@Iskonto3", stockTransaction.Discount3 },
                                { "@Iskonto4", stockTransaction.Discount4 },
                                { "@Iskonto5", stockTransaction.Discount5 },
                                { "@Iskonto6", stockTransaction.Discount6 },
                                { "@Vade", stockTransaction.Maturity },
                                { "@TevkifatPay", stockTransaction.WithholdingShare },
                                { "@TevkifatPayda", stockTransaction.WithholdingDenominator },
                                { "@Aciklama1", stockTransaction.Note1 },
                                { "@Aciklama2", stockTransaction.Note2 },
                                { "@Aciklama3", stockTransaction.Note3 },
                                { "@Aciklama4", stockTransaction.Note4 },
                                { "@KdvliBirimFiyat", stockTransaction.VatIncludedUnitPrice },
                                { "@KdvliTutar",  stockTransaction.VatIncludedAmount },
                                { "@IndirimliTutar", stockTransaction.DiscountedAmount },
                                { "@IndirimTutari", stockTransaction.DiscountAmount },
                                { "@KdvTutari", stockTransaction.VatAmount },
                                { "@Islenmis", stockTransaction.Processed},
                                { "@Sira", stockTransaction.OrderNo },
                                { "@Tip", "DT" },
                                { "@Seri", stockTransaction.Serial },
                                { "@BaglantiID", guidBaglanti },
                                { "@Barkod", stockTransaction.Barcode },
                                { "@KdvliIndirimliTutar", stockTransaction.VatIncludedDiscountedAmount }
                            };

                            // The incoming row's returned id is used as @HareketID for the second
                            // serial pass.
                            var transactionResult2 = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_dt_StokHareketiKaydet", parameters2);
                            int savedTransferDetailId2 = Convert.ToInt32((transactionResult2.Data.First()));

                            // Repeats the serial pass for the incoming row with the same skip and
                            // delete rules, so a Deleted serial's ID is sent to p_StokSeriSil
                            // again in this loop.
                            foreach (var item in stockTransaction.stockSeriesLists)
                            {
                                if (string.IsNullOrWhiteSpace(item.SerialNumber) == false)
                                {
                                    if (!item.Deleted)
                                    {

                                        SeriKontrol = SeriKontrol + item.Quantity;
                                        // Same fields as the outgoing serial save except GC is G
                                        // and @HareketID is the incoming row's id.
                                        Dictionary<string, object> dr = new Dictionary<string, object>()
                                        {
                                            { "@ID", item.ID},
                                             { "@StokID", item.StockCode },
                                            { "@HareketID", savedTransferDetailId2 },
                                            { "@UstID", savedId },
                                            { "@SeriNo", item.SerialNumber},
                                            { "@Tarih", item.RecordDate },
                                            { "@GC", "G"},
                                            { "@Miktar", item.Quantity },
                                            { "@Birim", item.Unit},
                                            { "@Aciklama1", item.Description1},
                                            { "@Aciklama2", item.Description2 },
                                            { "@Aciklama3", item.Description3 },
                                            { "@Aciklama4", item.Description4 },
                                            { "@KayitYapanKullanici", _UserName},

                                            { "@DepoID", item.WarehouseCode},

                                            { "@GuidID", item.GuidID != null ? item.GuidID : DBNull.Value },
                                        };


                                        var seriResult = await _storedProcedureRepository.ExecuteNonQueryAsync("p_fat_StokSeriKaydet", dr);
                                        if (!seriResult.IsSuccess)
                                            throw new GlobalException(seriResult.ErrorMessage);
                                    }
                                    else
                                    {
                                        var doI = new Dictionary<string, object>()
                                        {
                                            { "ID", item.ID},
                                            { "User", _UserName},
                                        };
                                        // Same failure handling as the other serial calls: an
                                        // unsuccessful result throws with the procedure's message.
                                        var seriResult = await _storedProcedureRepository.ExecuteNonQueryAsync("p_StokSeriSil", doI);
                                        if (!seriResult.IsSuccess)
                                            throw new GlobalException(seriResult.ErrorMessage);
                                    }
                                }
                            }
                        }

                        // Reached only after every line, both movement rows and all serial calls
                        // have gone through; the header id becomes the response's
                        // WarehouseTransferId.
                        return Models.Response<WarehouseTransferProcessingResponse>.SuccessResult(new WarehouseTransferProcessingResponse()
                        {
                            WarehouseTransferId = savedId
                        });
                    },
                    TransactionIsolationLevel.Serializable,
                    cancellationToken);

                // Returns whatever ExecuteInTransactionAsync hands back from the delegate.
                return result;
            }
            catch (Exception e)
            {
                // Every exception raised in the try block, including ForbiddenException and the
                // validation exceptions, becomes a Fail response whose message is the fixed prefix
                // followed by the exception's Message.
                return Models.Response<WarehouseTransferProcessingResponse>.Fail($"Beklenmedik bir hata oluştu: " + e.Message);
            }
        }
    }
}
