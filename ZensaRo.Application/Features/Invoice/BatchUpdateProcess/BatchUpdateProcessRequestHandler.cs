/*
 * Handles the batch-update request in a fixed order: read the invoice header and its lines through
 * two stored procedures, map both into DTOs, overwrite line fields from the request, then run each
 * line through StokFiyatHesaplayici and sum the lines into header totals. The stock parameter
 * query needs the header's InvoiceType, so it runs after mapping, and the totals need the per-line
 * results, so they come last. Only the first header row is used after mapping, and every header
 * row holds the same line list instance. Everything runs inside one try block, so any exception,
 * including the permission and not-found ones, returns a failed Response instead of propagating.
 */
using AutoMapper;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Extensions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Invoice.Dtos;
using ZensaRo.Application.Models.Invoice.Entity;
using ZensaRo.Application.Models.Parameter.Entity;
using ZensaRo.Application.Parameters;
using ZensaRo.Application.Services;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Invoice.BatchUpdateProcess
{

    public class BatchUpdateProcessRequestHandler : IRequestHandler<BatchUpdateProcessRequest, Response<BatchUpdateProcessResponse>>
    {
        /// <summary>
        /// Runs both read procedures and the stock parameter procedure; the handler only reads
        /// through it and never writes.
        /// </summary>
        private readonly ZensaRo.Domain.Interfaces.IStoredProcedureRepository _storedProcedureRepository;
        /// <summary>
        /// Supplies the current user's permission flags; only the Fatura flag is checked here.
        /// </summary>
        private readonly UserPermissionService _permission;

        /// <summary>
        /// Both dependencies are stored as given, with no null checks, so a missing one only shows
        /// up when Handle first uses it.
        /// </summary>
        public BatchUpdateProcessRequestHandler(ZensaRo.Domain.Interfaces.IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
        }
        /// <summary>
        /// Returns a success Response with the recalculated invoice, or a Fail Response with one
        /// message when any step throws. Nothing is saved, so repeating the call with the same
        /// request produces the same result from the same stored data.
        /// </summary>
        public async Task<Response<BatchUpdateProcessResponse>> Handle(BatchUpdateProcessRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // The check happens inside the try, so ForbiddenException does not reach the
                // caller as an exception; the catch below turns it into a Fail result with its
                // message.
                if (!_permission.UserPermissions.Fatura)
                    throw new ForbiddenException();

                // The header procedure gets request.InvoiceID unchanged, while the line procedure
                // below gets it through Convert.ToInt32, so a value that cannot convert to int
                // fails there, not here.
                var parameters = new Dictionary<string, object?>
                {
                    { "@FaturaID", request.InvoiceID },
                };

                // Loads the invoice header rows; result.Data is mapped one-to-one into
                // InvoiceInformationDto further down.
                var result = await _storedProcedureRepository.ExecuteQueryAsync<FaturaBilgileri>(
                    procedureName: "p_fat_FaturaUstBilgiGetir",
           parameters: parameters
         );

                // Only a null result counts as not found here; a result whose Data is empty gets
                // past this check.
                if (result == null)
                    throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");


               
                // The same invoice id, converted to int, is the only input for the line procedure.
                var paramskaleme = new Dictionary<string, object?>
                {
                    { "@FaturaID", Convert.ToInt32(request.InvoiceID) },
                };

                // The procedure returns two result sets as a tuple; only Item1 is mapped into the
                // invoice lines below.
                var resultkalem =   await _storedProcedureRepository.ExecuteQueryMultipleAsync<
                                        TaksitliFaturaIptalKalem,
                                        TaksitliFaturaIptalKalem2>(
                 procedureName: "p_fat_NewFaturaSatirlariGetir",
                 parameters: paramskaleme
             );

                // Maps each raw line row into InstallmentInvoiceCancelLinesDto field by field; every
                // value is copied as it is, so nulls from the database stay null until the price
                // step calls .Value on them.
                List<InstallmentInvoiceCancelLinesDto> dtoListkalem = resultkalem.Item1.Select(x => new InstallmentInvoiceCancelLinesDto
                {
                    Row = x.Sira,
                    NextRow = x.GercekSira,
                    StockTransactionId = x.StokHareketleriID,
                    BranchId = x.SubeID,
                    StockId = x.StokID,
                    StockCode = x.StokKod,
                    Barcode = x.Barkod,
                    StockName = x.StokIsim,
                    TransactionDate = x.IslemTarihi,
                    DocumentNo = x.BelgeNo,
                    DocumentType = x.BelgeTipi,
                    WarehouseId = x.DepoID,
                    SalesRepId = x.Plasiyer,
                    InOut = x.GC,
                    Quantity = x.Miktar,
                    Unit = x.Birim,
                    BaseQuantity = x.TemelMiktar,
                    BaseUnit = x.TemelBirim,
                    Price = x.Fiyat,
                    Amount = x.Tutar,
                    CurrencyPrice = x.DovizFiyat,
                    CurrencyId = x.DovizID,
                    CurrencyCode = x.DovizKod,
                    CurrencyAmount = x.DovizTutar,
                    Description = x.Aciklama,
                    CreatedDate = x.KayitTarihi,
                    CreatedBy = x.KayitYapanKullanici,
                    ModifiedDate = x.DuzenlemeTarihi,
                    ModifiedBy = x.DuzenlemeYapanKullanici,
                    IsDeleted = x.Silindi,
                    DeletedBy = x.SilenKullanici,
                    DeletedDate = x.SilinenTarih,
                    ExchangeRate = x.Kur,
                    Vat = x.Kdv,
                    VatIncluded = x.KdvDahil,
                    VatUnitPrice = x.KdvliBirimFiyat,
                    VatAmount = x.KdvliTutar,
                    Discount1 = x.Iskonto1,
                    Discount2 = x.Iskonto2,
                    Discount3 = x.Iskonto3,
                    Discount4 = x.Iskonto4,
                    Discount5 = x.Iskonto5,
                    Discount6 = x.Iskonto6,
                    DiscountAmount1 = x.IskontoTutar1,
                    DiscountAmount2 = x.IskontoTutar2,
                    DiscountAmount3 = x.IskontoTutar3,
                    DiscountAmount4 = x.IskontoTutar4,
                    DiscountAmount5 = x.IskontoTutar5,
                    DiscountAmount6 = x.IskontoTutar6,
                    DiscountedAmount = x.IndirimliTutar,
                    TotalDiscount = x.IndirimTutari,
                    VatDiscountedAmount = x.KdvliIndirimliTutar,
                    Maturity = x.Vade,
                    WithholdingShare = x.TevkifatPay,
                    WithholdingBase = x.TevkifatPayda,
                    Note1 = x.Aciklama1,
                    Note2 = x.Aciklama2,
                    Note3 = x.Aciklama3,
                    Note4 = x.Aciklama4,
                    Note5 = x.Aciklama5,
                    Note6 = x.Aciklama6,
                    VatTotal = x.KdvTutari,
                    Serial = x.Seri,
                    LimitWarning = x.LimitUyarisi,
                    NegativeBalanceWarning = x.EksiBakiyeUyarisi,
                    StopIfOverLimit = x.LimitDisindaIslemiDurdur,
                    StopIfNegativeBalance = x.EksiBakiyedeIslemiDurdur,
                    MinimumStock = x.MinimumStok,
                    MaximumStock = x.MaxsimumStok,
                    OldQuantity = x.EskiMiktar,
                    ConnectionId = x.BaglantiID,
                    ConnectionDocumentNo = x.BaglantiBelgeNo,
                    IsService = x.Hizmet,
                    GuidId = x.GuidID,
                    ExcludedVatUnitPrice = x.KdvsizBirimFiyat,
                    ExcludedVatDiscountedUnitPrice = x.KdvsizIndirimliBirimFiyat,
                    SpecialConsumptionTax = x.Otv,
                    SctUnitPrice = x.OtvliBirimFiyat,
                    SctAmount = x.OtvliTutar,
                    SctTotal = x.OtvTutari,
                    SctDescription = x.OTVAciklama,
                    CttDescription = x.OIVAciklama,
                    StockSeries = x.StokSerisi,
                    ExemptionCode = x.IstisnaKodu,
                    ExemptionDescription = x.IstisnaAciklama,
                    WithholdingCode = x.TevkifatKodu,
                    WithholdingDescription = x.tevkifatAciklama,
                    CttCode = x.OIVKodu,
                    SctCode = x.OTVKodu,
                    CommunicationTax = x.Oiv,
                    CttUnitPrice = x.OivliBirimFiyat,
                    CttAmount = x.OivliTutar,
                    CttTotal = x.OivTutari,
                    CustomsTariffNo = x.GtipNo,
                    DeliveryAddress = x.TeslimAdres,
                    DeliveryCountry = x.TeslimUlke,
                    DeliveryCity = x.TeslimIl,
                    DeliveryCondition = x.TeslimSarti,
                    TransportType = x.TasimaSekli,
                    PackageType = x.KapCinsi,
                    BoxQuantity = x.KoliAdeti,
                    GroupCode1Id = x.GrupKodu1ID,
                    SpecificGravity = x.OzgulKutle,

                }).ToList();





                // Maps header rows into InvoiceInformationDto, using Convert.ToBoolean for the
                // stored flag columns. Every header row gets the same dtoListkalem instance as
                // invoiceLines, so a change made through one header's lines is visible through all
                // of them.
                List<InvoiceInformationDto> dtoList = result.Data.Select(x => new InvoiceInformationDto
                {
                    InvoiceId = x.FaturaID,
                    BranchId = x.SubeID,
                    InvoiceKind = x.FaturaTuru,
                    InvoiceType = x.FaturaTipi,
                    InvoiceNumber = x.FaturaNo,
                    InvoiceDate = x.FaturaTarihi,
                    InvoiceTime = x.FaturaSaati,
                    DueDay = x.VadeGunu,
                    DueDate = x.VadeTarihi,
                    AK = x.AK,
                    GroupCode1Id = x.GrupKodu1ID,
                    GroupCode1 = x.GrupKod,
                    GroupCode2Id = x.GrupKodu2ID,
                    GroupCode2 = x.GrupKod2,
                    IsPosted = Convert.ToBoolean(x.Muhasebelestirilmis),
                    IsInvoiced = Convert.ToBoolean(x.FaturasiKesilmis),
                    IsCancelled = Convert.ToBoolean(x.FaturasiIptal),
                    PostToCustomerTransaction = Convert.ToBoolean(x.CariHareketineIslensin),
                    PostToStockTransaction = Convert.ToBoolean(x.StokHareketineIslensin),
                    DiscountAmount = x.IskontoTutari,
                    DiscountRate = x.IskontoOrani,
                    IsCurrency = x.Dovizli,
                    DefaultCurrencyId = x.DovizVarsayilanID,
                    CurrencyCode = x.DovizBirim,
                    DefaultCurrencyRate = x.DovizVarsayilanKur,
                    Total = x.Toplam,
                    SubTotal = x.AraToplam,
                    LineDiscount = x.SatirIskontosu,
                    CalculatedVat = x.HesaplananKdv,
                    SubDiscount = x.AltIskonto,
                    WithholdingAmount = x.TevkifatTutari,
                    TotalDiscount = x.ToplamIskonto,
                    PayableVat = x.OdenecekKdv,
                    GrandTotal = x.GenelToplam,
                    SalesmanId = x.PlasiyerID,
                    SalesmanCode = x.Plasiyer,
                    CustomerId = x.CariID,
                    CustomerCode = x.CariKodu,
                    CustomerName = x.CariIsim,
                    CustomerAddress = x.CariAdres,
                    CustomerTaxOffice = x.CariVergiDairesi,
                    CustomerTaxNumber = x.CariVergiNumarasi,
                    CustomerPhone = x.CariTelefon,
                    CustomerMobile = x.CariCepTelefonu,
                    CustomerCity = x.CariIl,
                    CustomerDistrict = x.CariIlce,
                    CustomerCountry = x.CariUlke,
                    DeliveryCustomerId = x.TeslimCariID,
                    DeliveryCustomerCode = x.TeslimCariKodu,
                    DeliveryCustomerName = x.TeslimCariIsim,
                    DeliveryCustomerAddress = x.TeslimCariAdres,
                    DeliveryCustomerDistrict = x.TeslimCariIlce,
                    DeliveryCustomerCity = x.TeslimCariIl,
                    DeliveryCustomerCountry = x.TeslimCariUlke,
                    DeliveryCustomerPhone = x.TeslimCariTelefon,
                    DeliveryCustomerMobile = x.TeslimCariCepTelefonu,
                    Description1 = x.Aciklama1,
                    Description2 = x.Aciklama2,
                    Description3 = x.Aciklama3,
                    Description4 = x.Aciklama4,
                    Description5 = x.Aciklama5,
                    Description6 = x.Aciklama6,
                    CreatedDate = x.KayitTarihi,
                    CreatedBy = x.KayitYapanKullanici,
                    ModifiedDate = x.DuzenlemeTarihi,
                    ModifiedBy = x.DuzenlemeYapanKullanici,
                    IsDeleted = x.Silindi,
                    DeletedDate = x.SilinenTarih,
                    DeletedBy = x.SilenKullanici,
                    RelatedDocumentNo = x.BaglantiBelgeNo,
                    PostToCustomerCurrencyTransaction = Convert.ToBoolean(x.CariDovizHareketineIsle),
                    ExtraDeductions = x.EkKesintiler,
                    ExciseTaxAmount = x.OtvTutari,
                    Rounding = x.Yuvarlama,
                    GeneralUnitPrice = x.G_BirimFiyat,
                    PriceTransfer = x.G_FiyatAktar,
                    PriceRate = x.G_FiyatOran,
                    DiscountRate1 = x.G_IskontoOrani1,
                    DiscountRate2 = x.G_IskontoOrani2,
                    DiscountRate3 = x.G_IskontoOrani3,
                    DiscountRate4 = x.G_IskontoOrani4,
                    DiscountRate5 = x.G_IskontoOrani5,
                    DiscountRate6 = x.G_IskontoOrani6,
                    DiscountAmount1 = x.G_IskontoTutari1,
                    DiscountAmount2 = x.G_IskontoTutari2,
                    DiscountAmount3 = x.G_IskontoTutari3,
                    DiscountAmount4 = x.G_IskontoTutari4,
                    DiscountAmount5 = x.G_IskontoTutari5,
                    DiscountAmount6 = x.G_IskontoTutari6,
                    SpecialDiscount = x.G_OzelIskonto,
                    SpecialDiscountAmount = x.G_OzelIskontoTutar,
                    OrderStatus = Convert.ToBoolean(x.SiparisDurumu),
                    ETTN = x.ETTN,
                    GibDocumentType = x.GibBelgeTipi,
                    GibDocumentKind = x.GibBelgeTuru,
                    GibDocumentNo = x.GibBelgeNo,
                    GibMailbox = x.GibPostaKutusu,
                    GibSendType = x.GibGonderimTipi,
                    SpendingUnitTaxNo = x.HarcamaBirimiVergiNo,
                    GibSendStatus = Convert.ToBoolean(x.GibGonderimDurumu),
                    SendPaymentInfo = Convert.ToBoolean(x.OdemeBilgisiGonder),
                    PaymentDate = x.OdemeTarihi,
                    PaymentType = x.OdemeSekli,
                    PaymentCode = x.OdemeKodu,
                    PaymentChannel = x.OdemeKanali,
                    PaymentAccountNo = x.OdemeHesapNo,
                    Address = x.Adres,
                    VehiclePlateNo = x.AracPlakano,
                    TrailerPlate = x.DorsePlaka,
                    ExtraDocumentId = x.EkDokumanID,
                    ExtraDocumentDate = x.EkDokumanTarihi,
                    City = x.Il,
                    District = x.Ilce,
                    PostalCode = x.PostaKodu,
                    DispatchDate = x.SevkTarihi,
                    DispatchTime = x.SevkSaati,
                    OrderNumber = x.SiparisNumarasi,
                    OrderDate = x.SiparisTarihi,
                    DriverName = x.SoforAdi,
                    DriverSurname = x.SoforSoyadi,
                    DriverTcNo = x.SoforTcNo,
                    CarrierTitle = x.TasiyiciUnvan,
                    CarrierTaxNo = x.TasiyiciVKNTCKN,
                    TotalAmount = x.ToplamTutar,
                    IsEInvoice = Convert.ToBoolean(x.EBelge),
                    SendCurrencyEInvoice = Convert.ToBoolean(x.DovizliEFaturaGonder),
                    InternetSaleWebAddress = x.InternetSatisWebAdresi,
                    InternetSalePaymentDate = x.InternetSatisOdemeTarihi,
                    InternetSalePaymentType = x.InternetSatisOdemeSekli,
                    InternetSalePaymentTool = x.InternetSatisOdemeAraci,
                    InternetSaleDispatchDate = x.InternetSatisGonderimTarihi,
                    InternetSaleCarrierTitle = x.InternetSatisTasiyanUnvan,
                    InternetSaleCarrierTaxNo = x.InternetSatisTasiyanVKN,
                    invoiceLines = dtoListkalem
                }).ToList();

            



                // IskRate alanları varsa ata
                if (request.IskRate1 is not null || request.IskRate2 is not null || request.IskRate3 is not null ||
                    request.IskRate4 is not null || request.IskRate5 is not null || request.IskRate6 is not null)
                {
                    // The outer check only asks whether any rate was sent; inside, a rate
                    // overwrites a line's value only when it is above zero. For example, IskRate1
                    // = 0 with the others null enters the loop but leaves every Discount1 as
                    // loaded.
                    foreach (var item in dtoList.FirstOrDefault()?.invoiceLines)
                    {
                        // Each of the six rates is handled on its own, so sending only IskRate3 =
                        // 10 sets Discount3 to 10 on every line and keeps the other five rates
                        // from the database.
                        if (request.IskRate1 > 0) item.Discount1 = request.IskRate1;
                        if (request.IskRate2 > 0) item.Discount2 = request.IskRate2;
                        if (request.IskRate3 > 0) item.Discount3 = request.IskRate3;
                        if (request.IskRate4 > 0) item.Discount4 = request.IskRate4;
                        if (request.IskRate5 > 0) item.Discount5 = request.IskRate5;
                        if (request.IskRate6 > 0) item.Discount6 = request.IskRate6;
                    }
                }

                // IskAmount alanları varsa ata
                if (request.IskAmount1 is not null || request.IskAmount2 is not null || request.IskAmount3 is not null ||
                    request.IskAmount4 is not null || request.IskAmount5 is not null || request.IskAmount6 is not null)
                {
                    // Works like the rate block: a null, zero or negative amount keeps the loaded
                    // value. The price step later replaces DiscountAmount1 through 6 with the
                    // calculator's figures, so these values only act as input to that calculation.
                    foreach (var item in dtoList.FirstOrDefault()?.invoiceLines)
                    {
                        // A positive amount is set on every line, not split between them;
                        // IskAmount1 = 5 on a three-line invoice puts 5 on each line.
                        if (request.IskAmount1 > 0) item.DiscountAmount1 = request.IskAmount1;
                        if (request.IskAmount2 > 0) item.DiscountAmount2 = request.IskAmount2;
                        if (request.IskAmount3 > 0) item.DiscountAmount3 = request.IskAmount3;
                        if (request.IskAmount4 > 0) item.DiscountAmount4 = request.IskAmount4;
                        if (request.IskAmount5 > 0) item.DiscountAmount5 = request.IskAmount5;
                        if (request.IskAmount6 > 0) item.DiscountAmount6 = request.IskAmount6;
                    }
                }

                // Tevkifat
                if (request.WithholdingShare > 0 && request.WithholdingDenominator > 0)
                {
                    // Runs only when both the share and the denominator are positive, so a ratio
                    // with a zero part is never written to the lines and the later division by
                    // WithholdingBase keeps the loaded denominators.
                    foreach (var satir in dtoList.FirstOrDefault()?.invoiceLines)
                    {


                        // The share and denominator are always written as a pair, so a line never
                        // mixes the requested share with its old denominator.
                        satir.WithholdingShare = request.WithholdingShare;
                        satir.WithholdingBase = request.WithholdingDenominator;

                    }
                }

                // Depo seçimi
                if (request.WarehouseSelection > 0)
                {
                    // Any positive warehouse id moves every line to that warehouse; zero or a
                    // negative value leaves each line's own WarehouseId.
                    foreach (var item in dtoList.FirstOrDefault()?.invoiceLines)
                    {
                        item.WarehouseId = request.WarehouseSelection;
                    }
                }




                // A non-empty string replaces VatIncluded on every line. The price step treats
                // only the exact value "Hariç" as VAT-excluded, so any other text sent here counts
                // as VAT-included.
                if (!string.IsNullOrEmpty(request.VatIncluded))
                    foreach (var d in dtoList.FirstOrDefault()?.invoiceLines)
                        d.VatIncluded = request.VatIncluded;





                // The module key comes from the first header's InvoiceType as text; when that is
                // null, "1" is sent instead.
                var parameterss = new Dictionary<string, object?>
                {
                    { "Modul", dtoList?.FirstOrDefault()?.InvoiceType?.ToString() ?? "1" },
                };

                // Returns name/value rows for the stock settings; only the three names in the
                // switch below have any effect.
                var resultParametre = await _storedProcedureRepository.ExecuteQueryAsync<Parametre>(
                    procedureName: "p_StokParametreleri",
           parameters: parameterss
         );
                // Starts from GenelParametre's own defaults, so a setting that is missing or empty
                // in the result keeps whatever value the class starts with.
                var parametre = new GenelParametre();
                foreach (var param in resultParametre.Data)
                {
                    // A null or empty value is skipped, so an empty row never replaces a default.
                    var deger = param.Deger?.ToString();
                    if (string.IsNullOrEmpty(deger))
                        continue;

                    // OndalikFiyat sets both Ondalik and OndalikFiyat, while Ondalik sets only
                    // Ondalik, so when both rows exist the one that comes last decides Ondalik.
                    // Names not listed here are ignored.
                    switch (param.ParametreAdi)
                    {
                        case "OndalikFiyat":
                            parametre.Ondalik = deger ?? "2";
                            parametre.OndalikFiyat = deger ?? "2";
                            break;
                        case "GenelToplamOndalik":
                            parametre.GenelToplamOndalik = deger ?? "2";
                            break;
                        case "Ondalik":
                            parametre.Ondalik = deger ?? "2";
                            break;
                    }
                }


                // Line prices use the OndalikFiyat setting as the number of decimal places; a
                // value that cannot be read as an integer throws, and the catch returns it as a
                // Fail result.
                var hesaplayici = new StokFiyatHesaplayici
                {
                    OndalikBasamakSayisi = Convert.ToInt32(parametre.OndalikFiyat)
                };

                // Fiyat ve indirim verilerini hesapla
                foreach (var item in dtoList.FirstOrDefault()?.invoiceLines)
                {
                    // Every nullable field read with .Value must be non-null for every line; one
                    // null quantity, price, discount, tax rate, withholding part or exchange rate
                    // throws, and the whole request fails through the catch. DovizliIslem is true
                    // only for a currency code that is non-empty and not "TL".
                    var hesaplamaParametreleri = new FiyatHesaplamaParametreleri
                    {
                        Miktar = item.Quantity.Value,
                        BirimFiyat = item.Price.Value,
                        KdvDahil = item.VatIncluded != "Hariç",
                        IskontoOrani1 = item.Discount1.Value,
                        IskontoOrani2 = item.Discount2.Value,
                        IskontoOrani3 = item.Discount3.Value,
                        IskontoOrani4 = item.Discount4.Value,
                        IskontoOrani5 = item.Discount5.Value,
                        IskontoOrani6 = item.Discount6.Value,
                        IskontoTutari1 = item.DiscountAmount1.Value,
                        IskontoTutari2 = item.DiscountAmount2.Value,
                        IskontoTutari3 = item.DiscountAmount3.Value,
                        IskontoTutari4 = item.DiscountAmount4.Value,
                        IskontoTutari5 = item.DiscountAmount5.Value,
                        IskontoTutari6 = item.DiscountAmount6.Value,
                        KdvOrani = item.Vat.Value,
                        OtvOrani = item.SpecialConsumptionTax.Value,
                        OivOrani = item.CommunicationTax.Value,
                        TevkifatPay = item.WithholdingShare.Value,
                        TevkifatPayda = item.WithholdingBase.Value,
                        DovizliIslem = !string.IsNullOrEmpty(item.CurrencyCode) && item.CurrencyCode != "TL",
                        DovizKuru = item.ExchangeRate.Value
                    };

                    // The calculator's results are written back onto the line, replacing the
                    // loaded amounts, unit prices, tax totals and currency values. DiscountAmount1
                    // through 6 are also replaced, so the amounts sent in the request are inputs,
                    // not final values.
                    var sonuc = hesaplayici.HesaplaFiyat(hesaplamaParametreleri);
                    item.ExcludedVatUnitPrice = sonuc.KdvsizBirimFiyat;
                    item.VatUnitPrice = sonuc.KdvliBirimFiyat;
                    item.SctUnitPrice = sonuc.OtvliBirimFiyat;
                    item.CttUnitPrice = sonuc.OivliBirimFiyat;
                    item.Amount = sonuc.KdvsizTutar;
                    item.VatAmount = sonuc.KdvliTutar;
                    item.SctAmount = sonuc.OtvliTutar;
                    item.CttAmount = sonuc.OivliTutar;
                    item.VatTotal = sonuc.KdvTutari;
                    item.SctTotal = sonuc.OtvTutari;
                    item.CttTotal = sonuc.OivTutari;
                    item.DiscountAmount1 = sonuc.IskontoTutari1;
                    item.DiscountAmount2 = sonuc.IskontoTutari2;
                    item.DiscountAmount3 = sonuc.IskontoTutari3;
                    item.DiscountAmount4 = sonuc.IskontoTutari4;
                    item.DiscountAmount5 = sonuc.IskontoTutari5;
                    item.DiscountAmount6 = sonuc.IskontoTutari6;
                    item.TotalDiscount = sonuc.IndirimTutari;
                    item.DiscountedAmount = sonuc.IndirimliTutar;
                    item.VatDiscountedAmount = sonuc.KdvliIndirimliTutar;
                    item.ExcludedVatDiscountedUnitPrice = sonuc.KdvsizIndirimliBirimFiyat;
                    item.CurrencyPrice = sonuc.DovizBirimFiyat;
                    item.CurrencyAmount = sonuc.DovizTutar;
                }

                // Toplamları hesapla
                int ondalik = Convert.ToInt32(parametre.GenelToplamOndalik) + 1;
                // Totals use one more decimal place than GenelToplamOndalik, for example 2 gives 3
                // places, and MidpointRounding.AwayFromZero rounds 0.0005 up to 0.001. The lines
                // read here are the ones the loop above has just recalculated.
                var faturaKalemList = dtoList.FirstOrDefault()?.invoiceLines;
                // The subtotal is the sum of the lines' discounted amounts, rounded once after
                // summing rather than line by line.
                decimal subTotal = Math.Round(faturaKalemList.Sum(x => x.DiscountedAmount.Value), ondalik, MidpointRounding.AwayFromZero);
                decimal lineDiscount = Math.Round(faturaKalemList.Sum(x => x.TotalDiscount.Value), ondalik, MidpointRounding.AwayFromZero);
                decimal calculatedVat = Math.Round(faturaKalemList.Sum(x => x.VatTotal.Value), ondalik, MidpointRounding.AwayFromZero);
                decimal exciseTax = Math.Round(faturaKalemList.Sum(x => x.SctTotal.Value), ondalik, MidpointRounding.AwayFromZero);
                decimal communicationTax = Math.Round(faturaKalemList.Sum(x => x.CttTotal.Value), ondalik, MidpointRounding.AwayFromZero);
                // Only lines with a positive withholding denominator count. Each adds VatTotal ×
                // share ÷ denominator, for example VatTotal 20 with 5/10 adds 10, and the sum is
                // rounded once.
                decimal withholdingAmount = Math.Round(
                    faturaKalemList.Where(x => x.WithholdingShare != null && x.WithholdingBase != null && x.WithholdingBase.Value > 0)
                                   .Sum(x => x.VatTotal.Value * x.WithholdingShare.Value / x.WithholdingBase.Value),
                    ondalik, MidpointRounding.AwayFromZero);

                // Grand total is subtotal plus VAT, minus withholding, plus excise and
                // communication tax; for example 100 + 20 − 10 + 0 + 0 = 110.
                decimal grandTotal = Math.Round(subTotal + calculatedVat - withholdingAmount + exciseTax + communicationTax, ondalik, MidpointRounding.AwayFromZero);
                // Rounding is the difference between the grand total and the rounded sum of the
                // lines' VAT-included discounted amounts; for example 110 against a line sum of
                // 120 gives −10.
                decimal rounding = grandTotal - Math.Round(faturaKalemList.Sum(x => x.VatDiscountedAmount.Value), ondalik, MidpointRounding.AwayFromZero);

                // Response içinde dön



                var fatura = dtoList.FirstOrDefault();

                // The totals are written onto the first header, the same object that goes into the
                // response, so the caller sees the recalculated values and lines together.
                fatura.SubTotal = subTotal;
                fatura.LineDiscount = lineDiscount;
                fatura.CalculatedVat = calculatedVat;
                // PayableVat is the calculated VAT minus withholding; withholding is also reported
                // separately in WithholdingAmount.
                fatura.PayableVat = calculatedVat - withholdingAmount;
                fatura.ExciseTaxAmount = exciseTax;
                fatura.WithholdingAmount = withholdingAmount;
                // TotalDiscount and LineDiscount hold the same value, the summed line discounts.
                fatura.TotalDiscount = lineDiscount;
                fatura.GrandTotal = grandTotal;
                fatura.Rounding = rounding;
                // Total is subtotal plus line discount, for example 100 + 15 = 115; it is added
                // without any further rounding.
                fatura.Total = subTotal + lineDiscount;



                // Only the first header is returned; any other header rows from the procedure are
                // dropped here.
                return Response<BatchUpdateProcessResponse>.SuccessResult(new BatchUpdateProcessResponse
                {
                    Data = fatura,
                });



            }
            catch (Exception ex)
            {
                // Every exception, including ForbiddenException and the not-found exception,
                // becomes a Fail result whose single message ends with the exception's own
                // Message, so the caller gets no exception type or stack trace.
                return Response<BatchUpdateProcessResponse>.Fail(new[] { "Beklenmedik bir hata oluştu: " + ex.Message });
            }

        }
    }
}
