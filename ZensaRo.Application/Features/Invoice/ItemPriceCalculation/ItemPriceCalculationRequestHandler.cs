/*
 * Prices every line of an invoice-type request and then builds the document totals from those
 * lines. Handle reads decimal-place settings from the stored procedure p_StokParametreleri, using
 * the module of the first line's operation. It feeds each line into one shared
 * StokFiyatHesaplayici set to the OndalikFiyat precision and maps each result into
 * PriceCalculationResults. The line results are then summed and rounded to one place more than
 * GenelToplamOndalik to give subtotal, discounts, taxes, withholding and grand total. The first
 * line's operation decides whether VAT is reported as calculated or as paid, and a last pass
 * converts VAT-inclusive amounts and withholding into the target currency.
 */
using ZensaRo.Application.Enums;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Extensions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Invoice.Dtos;
using ZensaRo.Application.Models.Parameter.Entity;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Parameters;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static ZensaRo.Application.Features.Invoice.ItemPriceCalculation.ItemPriceCalculationResponse;

namespace ZensaRo.Application.Features.Invoice.ItemPriceCalculation
{
    /// <summary>
    /// MediatR handler for ItemPriceCalculationRequest; it keeps no state between requests apart
    /// from the injected services.
    /// </summary>
    public class ItemPriceCalculationRequestHandler : IRequestHandler<ItemPriceCalculationRequest, Response<ItemPriceCalculationResponse>>
    {
        /// <summary>
        /// Runs the parameter stored procedure that supplies the decimal-place settings.
        /// </summary>
        private IStoredProcedureRepository _storedProcedureRepository;
        /// <summary>
        /// Its UserPermissions.Fatura flag gates the whole calculation.
        /// </summary>
        private UserPermissionService _permission;

        /// <summary>
        /// Only the stored procedure repository and the permission service are kept for Handle.
        /// </summary>
        public ItemPriceCalculationRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IInvoiceRepository invoiceRepository)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
        }

        /// <summary>
        /// Never throws to the caller: any exception becomes a Fail response carrying its message.
        /// An empty Items list makes FirstOrDefault return null, and reading fatIslem then throws,
        /// so that case ends as Fail too.
        /// </summary>
        public async Task<Response<ItemPriceCalculationResponse>> Handle(ItemPriceCalculationRequest request, CancellationToken cancellationToken)
        {
            // The permission check sits inside the try, so a ForbiddenException also comes back as
            // a Fail response rather than propagating.
            try
            {
                // Kullanıcının fatura izinlerini kontrol et
                if (!_permission.UserPermissions.Fatura)
                    throw new ForbiddenException();

                // StokFiyatHesaplayici sınıfı instance'ı oluşturuluyor
                var fiyatHesaplayici = new StokFiyatHesaplayici();
                // A setting that the stored procedure does not return keeps whatever value
                // GenelParametre starts with.
                var parametre = new GenelParametre();

                // Stok parametrelerini almak için stored procedure çağrılıyor
                var res = await _storedProcedureRepository.ExecuteQueryAsync<Parametre>("p_StokParametreleri", new Dictionary<string, object> { { "Modul", request.Items.FirstOrDefault().fatIslem.ToString() } });
                // Each row is matched by ParametreAdi, and names not listed below are ignored.
                foreach (var prm in res.Data)
                {
                    var prmValue = prm.Deger?.ToString();
                    // Null or empty values are skipped, so a blank row leaves the earlier value in
                    // place.
                    if (string.IsNullOrEmpty(prmValue))
                        continue;

                    switch (prm.ParametreAdi)
                    {
                        // OndalikFiyat also overwrites Ondalik, so row order matters. If an
                        // "Ondalik" row comes later, its own value wins; if it comes earlier, the
                        // OndalikFiyat value replaces it.
                        case "OndalikFiyat":
                            parametre.Ondalik = prmValue ?? "2";
                            parametre.OndalikFiyat = prmValue == null ? "2" : prmValue;
                            break;
                        case "GenelToplamOndalik":
                            parametre.GenelToplamOndalik = prmValue ?? "2";
                            break;
                        case "Ondalik":
                            parametre.Ondalik = prmValue ?? "2";
                            break;
                    }
                }

                // Hesaplanan fiyatları tutacak liste oluşturuluyor
                var priceCalculationResults = new List<PriceCalculationResults>();

                // Lines are priced independently and in request order, so priceCalculationResults
                // matches Items index for index. A non-numeric OndalikFiyat makes Convert.ToInt32
                // throw here, and that ends as Fail.
                foreach (var item in request.Items)
                {
                    // Fiyat hesaplama için gerekli parametreler doldurulup FiyatHesaplamaParametreleri nesnesi oluşturuluyor
                    var hesaplamaParametreleri = new FiyatHesaplamaParametreleri
                    {
                        Miktar = item.Quantity,// Ürünün miktarı
                        BirimFiyat = item.UnitPrice,// Ürünün birim fiyatı (KDV hariç olabilir)
                        KdvDahil = item.IsVatIncluded,// Fiyatın KDV'sini dahil edilip edilmeyeceğini belirtir
                        IskontoOrani1 = item.DiscountRate1,// İlk iskonto oranı
                        IskontoOrani2 = item.DiscountRate2,// İkinci iskonto oranı
                        IskontoOrani3 = item.DiscountRate3,// Üçüncü iskonto oranı
                        IskontoOrani4 = item.DiscountRate4,// Dördüncü iskonto oranı
                        IskontoOrani5 = item.DiscountRate5,// Beşinci iskonto oranı
                        IskontoOrani6 = item.DiscountRate6,// Altıncı iskonto oranı
                        IskontoTutari1 = item.DiscountAmount1,// İlk iskonto tutarı
                        IskontoTutari2 = item.DiscountAmount2,// İkinci iskonto tutarı
                        IskontoTutari3 = item.DiscountAmount3,// Üçüncü iskonto tutarı
                        IskontoTutari4 = item.DiscountAmount4,// Dördüncü iskonto tutarı
                        IskontoTutari5 = item.DiscountAmount5,// Beşinci iskonto tutarı
                        IskontoTutari6 = item.DiscountAmount6,// Altıncı iskonto tutarı
                        KdvOrani = item.VatRate,// KDV oranı 
                        OtvOrani = item.OtvRate,// ÖTV oranı 
                        OivOrani = item.OivRate,// ÖİV oranı 
                        TevkifatPay = item.WithholdingNumerator,// Tevkifat pay 
                        TevkifatPayda = item.WithholdingDenominator,// Tevkifat payda
                        DovizliIslem = item.IsForeignCurrency,// İşlemin döviz bazında olup olmadığı
                        DovizKuru = item.ExchangeRate // Döviz kuru 
                    };

                    // OndalikBasamakSayisi parametresine göre ondalık basamak sayısı atanıyor
                    fiyatHesaplayici.OndalikBasamakSayisi = Convert.ToInt32(parametre.OndalikFiyat);
                    // Fiyat hesaplama işlemi yapılıyor ve sonuç döndürülüyor
                    var hesaplamaSonucu = fiyatHesaplayici.HesaplaFiyat(hesaplamaParametreleri);

                    // Hesaplanan sonuçları PriceCalculationResults nesnesine aktarılıyor
                    var priceCalculation = new PriceCalculationResults
                    {
                        UnitPriceExclVAT = hesaplamaSonucu.KdvsizBirimFiyat,// KDV'siz birim fiyat
                        UnitPriceInclVAT = hesaplamaSonucu.KdvliBirimFiyat, // KDV'li birim fiyat
                        UnitPriceInclExciseTax = hesaplamaSonucu.OtvliBirimFiyat, // ÖTV'li birim fiyat
                        UnitPriceInclSpecialTax = hesaplamaSonucu.OivliBirimFiyat, // ÖİV'li birim fiyat
                        AmountExclVAT = hesaplamaSonucu.KdvsizTutar, // KDV'siz tutar
                        AmountInclVAT = hesaplamaSonucu.KdvliTutar, // KDV'li tutar
                        AmountInclOtv = hesaplamaSonucu.OtvliTutar, // ÖTV'li tutar
                        AmountInclOiv = hesaplamaSonucu.OivliTutar, // ÖİV'li tutar
                        VATAmount = hesaplamaSonucu.KdvTutari, // KDV tutarı
                        OtvAmount = hesaplamaSonucu.OtvTutari, // ÖTV tutarı 
                        OivAmount = hesaplamaSonucu.OivTutari, // ÖİV tutarı
                        WithholdingVAT = hesaplamaSonucu.TevkifatKdv, // Tevkifat KDV'si
                        SellerVAT = hesaplamaSonucu.SaticiKdv, // Satıştan bize gelen KDV tutari.
                        DiscountAmount1 = hesaplamaSonucu.IskontoTutari1, // İlk iskonto tutarı
                        DiscountAmount2 = hesaplamaSonucu.IskontoTutari2, // İkinci iskonto tutarı
                        DiscountAmount3 = hesaplamaSonucu.IskontoTutari3, // Üçüncü iskonto tutarı
                        DiscountAmount4 = hesaplamaSonucu.IskontoTutari4, // Dördüncü iskonto tutarı
                        DiscountAmount5 = hesaplamaSonucu.IskontoTutari5, // Beşinci iskonto tutarı
                        DiscountAmount6 = hesaplamaSonucu.IskontoTutari6, // Altıncı iskonto tutarı
                        TotalDiscountAmount = hesaplamaSonucu.ToplamIskontoTutari, // Toplam iskonto tutarı
                        DiscountAmount = hesaplamaSonucu.IndirimTutari, // İndirim tutarı 
                        DiscountedAmount = hesaplamaSonucu.IndirimliTutar, // İndirimli tutar 
                        DiscountedAmountInclVAT = hesaplamaSonucu.KdvliIndirimliTutar, // KDV'li indirimli tutar 
                        UnitPriceExclVATAfterDiscount = hesaplamaSonucu.KdvsizIndirimliBirimFiyat, // KDV'siz indirimli birim fiyat
                        CurrencyUnit = item.CurrencyUnit, // Döviz birimi
                        CurrencyUnitPrice = hesaplamaSonucu.DovizBirimFiyat, // Döviz birim fiyatı
                        CurrencyAmount = hesaplamaSonucu.DovizTutar, // Döviz tutarı
                        NetAmount = hesaplamaSonucu.NetTutar, // Net tutar
                        AdditionalDeduction = item.AdditionalDeduction,// Ek indirim 
                        Subdiscount = item.Subdiscount,// Toplu kirimi
                        IsForeignCurrency = item.IsForeignCurrency,// Dovizli hesaplama yapilip yapilmadigi
                        ExchangeRate = item.ExchangeRate,// Döviz kuru
                        WithholdingNumerator = item.WithholdingNumerator,
                        WithholdingDenominator = item.WithholdingDenominator
                    };
                    //satırdaki tüm değerleri bir liste halinde tutuyoruz
                    priceCalculationResults.Add(priceCalculation);
                }

                // Hesaplama sonuçlarının hangi ondalık hassasiyet ile yapılacağı belirleniyor
                int digitPrecisionCalc = Convert.ToInt32(parametre.OndalikFiyat);
                // Toplam için kullanılacak ondalık hassasiyet
                int digitPrecision = Convert.ToInt32(parametre.GenelToplamOndalik) + 1;
                // Hesaplanan KDV tutarlarının toplamı alınıyor
                var VatAmount = priceCalculationResults.Sum(x => x.VATAmount);
                // This is the sum of the VAT computed for each line above, not a VAT value taken
                // from the request.
                decimal VatAmountFromRequest = Convert.ToDecimal(priceCalculationResults.Sum(x => x.VATAmount));
                // Totals use digitPrecision, which is GenelToplamOndalik plus one. With
                // GenelToplamOndalik 2 that is 3 places, so 12.3455 rounds AwayFromZero to 12.346.
                decimal VatAmountRoundDe = Math.Round(VatAmountFromRequest, digitPrecision, MidpointRounding.AwayFromZero);

                // For operations outside both groups below, the default branch leaves both figures
                // at zero.
                decimal CalculatedVat = 0;
                decimal PaidVat = 0;

                // Only the first line's operation is read, so every line is treated as belonging
                // to that one document type.
                var islem = request.Items.FirstOrDefault().fatIslem;

                switch (islem)
                {
                    // Sales-side documents report the whole line VAT as calculated VAT and zero as
                    // paid VAT.
                    case InvoiceOperation.SatisFaturasi:
                    case InvoiceOperation.SatisIrsaliyesi:
                    case InvoiceOperation.AlinanSiparis:
                    case InvoiceOperation.Teklif:
                    case InvoiceOperation.AmbarCikis:

                        CalculatedVat = priceCalculationResults.Sum(x => x.VATAmount);
                        var sellerVatSales = 0.00000;
                        // Formatting 0 with N{digitPrecision} and parsing it back gives a zero
                        // decimal.
                        PaidVat = Convert.ToDecimal(sellerVatSales.ToString($"N{digitPrecision}"));
                        break;
                    // Purchase-side documents swap the two: calculated VAT is zero and the line
                    // VAT counts as paid.
                    case InvoiceOperation.AlisFaturasi:
                    case InvoiceOperation.AlisIrsaliyesi:
                    case InvoiceOperation.VerilenSiparis:
                    case InvoiceOperation.Talep:
                    case InvoiceOperation.AmbarGiris:

                        var vatPurchaseInvoice = 0.00000;
                        CalculatedVat = Convert.ToDecimal(vatPurchaseInvoice.ToString($"N{digitPrecision}"));
                        PaidVat = priceCalculationResults.Sum(x => x.VATAmount);
                        break;
                    default:
                        break;
                }
                // This is the sum of discounted line amounts before VAT, the basis for the
                // subtotal.
                var discountedAmount = priceCalculationResults.Sum(x => x.DiscountedAmount);
                var discountedAmountSum = priceCalculationResults.Sum(x => x.DiscountedAmount);
                var discountAmount = priceCalculationResults.Sum(x => x.DiscountAmount);
                // The line discount is rounded once, on the summed value, not line by line.
                var discountAmountRounded = Math.Round(priceCalculationResults.Sum(x => x.DiscountAmount), digitPrecision, MidpointRounding.AwayFromZero);
                var iskontoTutari = discountAmountRounded;
                var subDiscount = priceCalculationResults.Sum(x => x.Subdiscount);
                // Total discount is the rounded line discount plus the unrounded Subdiscount sum.
                // For example, 10.1235 rounds to 10.124, and with 5 of subdiscount the total is
                // 15.124.
                var iskontoTutari1 = discountAmountRounded + priceCalculationResults.Sum(x => x.Subdiscount);
                // Despite its name, this holds the rounded subtotal of discounted amounts, not
                // VAT. It becomes both SubTotal and Total.
                var finalVat = Math.Round(discountedAmountSum, digitPrecision, MidpointRounding.AwayFromZero);
                var otvAmount = priceCalculationResults.Sum(x => x.OtvAmount);
                var otv = Convert.ToDecimal(priceCalculationResults.Sum(x => x.OtvAmount));
                // ÖTV is rounded here only for reporting; the unrounded sum goes into the grand
                // total.
                var otvRounded = Math.Round(otv, digitPrecision, MidpointRounding.AwayFromZero);
                var oivAmount = priceCalculationResults.Sum(x => x.OivAmount);
                var oiv = Convert.ToDecimal(priceCalculationResults.Sum(x => x.OivAmount));
                // ÖİV follows the same pattern: the rounded value is reported and the raw sum is
                // added to the grand total.
                var oivRounded = Math.Round(oiv, digitPrecision, MidpointRounding.AwayFromZero);
                var withholdingVATAmount = priceCalculationResults.Sum(x => x.WithholdingVAT);
                var withholdingVAT = Convert.ToDecimal(priceCalculationResults.Sum(x => x.WithholdingVAT));
                // This is the sum of the withholding VAT the calculator returned for each line,
                // rounded for the Withholding field.
                var withholdingRounded = Math.Round(withholdingVAT, digitPrecision, MidpointRounding.AwayFromZero);
                var discAmount = priceCalculationResults.Sum(x => x.DiscountedAmountInclVAT);
                var discAmountInclVat = Convert.ToDecimal(priceCalculationResults.Sum(x => x.DiscountedAmountInclVAT));
                // Grand total is subtotal plus VAT less withholding plus ÖTV plus ÖİV, rounded
                // once at the end. For example, 100 + (20 − 10) + 0 + 0 = 110.
                var total = Math.Round(finalVat + (VatAmountFromRequest - withholdingVAT) + otv + oiv, digitPrecision, MidpointRounding.AwayFromZero);
                // Rounding is the grand total minus the rounded sum of AmountExclVAT, so it
                // carries the taxes as well as any rounding gap. With a total of 110 and
                // AmountExclVAT summing to 100, it is 10.
                var rounding = total - Math.Round(priceCalculationResults.Sum(x => x.AmountExclVAT), digitPrecision, MidpointRounding.AwayFromZero);

                //döviz toplamı ve istenen para biriminde toplam hesaplama
                var exchangeRateDefault = request.TargetCurrencyUnit;
                // This accumulates converted VAT-inclusive line amounts.
                decimal totalForeignAmount = 0;
                // This accumulates converted withholding VAT, which is subtracted from the foreign
                // total at the end.
                decimal totalForeignAmountQuantityMultiplied = 0;
                foreach (var item in priceCalculationResults.ToList())
                {
                    // Lines with a zero or negative VAT-inclusive discounted amount add nothing to
                    // the foreign total.
                    if (item.DiscountedAmountInclVAT > decimal.Zero)
                    {
                        // Each converted amount is rounded to Ondalik places with Math.Round's
                        // default to-even mode, unlike the AwayFromZero totals. For example, 120 /
                        // 32.5 at 2 places gives 3.69.
                        decimal amountExchange = 0;

                        // Tutarı yabancı para birimine dönüştürmek için kontrol
                        if (string.Equals(item.CurrencyUnit, exchangeRateDefault))
                        {
                            // A line already in the target currency is skipped when its currency
                            // unit price is not positive. This continue also skips the withholding
                            // block below for that line.
                            if (item.CurrencyUnitPrice <= decimal.Zero) continue;
                            // A line in the target currency is divided by its own stored exchange
                            // rate.
                            amountExchange = item.ExchangeRate;
                        }
                        else
                        {
                            // Other lines use the request's daily rate, and a non-positive rate
                            // drops the line from both foreign sums.
                            amountExchange = request.DailyExchangeRate;
                            if (amountExchange <= decimal.Zero) continue;
                        }
                        // Yeniden tutar hesaplama (dönüştürme)
                        totalForeignAmount += Math.Round(item.DiscountedAmountInclVAT / amountExchange, Convert.ToInt32(parametre.Ondalik));
                    }
                    // Tevkifatlı KDV miktarını doğru hesaplamak için orana göre hesaplayıp para birimine göre tutar bulunmalı
                    if ((item.WithholdingNumerator > 0) && (item.WithholdingDenominator > 0) && (item.VATAmount > 0))
                    {
                        // Withholding VAT is VAT × numerator / denominator, rounded to
                        // OndalikFiyat places. For example, 20 × 5 / 10 = 10.
                        var VatWithholdingAmountDeQuantMultiplied = Math.Round((item.VATAmount) * Convert.ToDecimal(item.WithholdingNumerator) / Convert.ToDecimal(item.WithholdingDenominator), Convert.ToInt32(parametre.OndalikFiyat));
                        decimal amountExchangeWithholding = 0;

                        // Tutarı yabancı para birimine dönüştürmek için kontrol
                        if (string.Equals(item.CurrencyUnit, exchangeRateDefault))
                        {
                            // Skipping here ends only this line's iteration, after its
                            // VAT-inclusive amount has already been added.
                            if (item.ExchangeRate <= decimal.Zero) continue;
                            amountExchangeWithholding = item.ExchangeRate;
                        }
                        else
                        {
                            // The daily rate is used again for lines in any other currency, and a
                            // non-positive rate leaves out this line's withholding.
                            amountExchangeWithholding = request.DailyExchangeRate;
                            if (amountExchangeWithholding <= decimal.Zero) continue;
                        }
                        // For example, 10 / 32.5 rounded to 2 places adds 0.31.
                        totalForeignAmountQuantityMultiplied += Math.Round(VatWithholdingAmountDeQuantMultiplied / amountExchangeWithholding, Convert.ToInt32(parametre.Ondalik));
                    }
                }

                // The foreign total is the converted VAT-inclusive amounts less the converted
                // withholding. For example, 3.69 − 0.31 = 3.38.
                var exchangeRateTotal = totalForeignAmount - totalForeignAmountQuantityMultiplied;
                // Tüm bu hesaplama sonuçlarını ItemPriceCalculationResponse nesnesinde topluyoruz
                var result = new ItemPriceCalculationResponse
                {
                    // Fiyat hesaplama sonuçları listesi
                    priceCalculationResults = priceCalculationResults,
                    // Toplam ara tutar (indirimli)
                    SubTotal = finalVat,
                    // Hesaplanan KDV tutarı
                    CalculatedVat = CalculatedVat,
                    // Ödenmiş KDV tutarı (bazı durumlarda 0 olabilir)
                    PaidVat = PaidVat,
                    // Satır iskontosu
                    LineDiscount = discountAmountRounded,
                    // Ek indirim tutarı
                    AdditionalDiscount = priceCalculationResults.Sum(x => x.Subdiscount),
                    // Toplam indirim
                    TotalDiscount = iskontoTutari1,
                    // Özel Tüketim Vergisi (ÖTV) tutarı
                    ExciseDuty = otvRounded,
                    // Özel İletişim Vergisi (ÖİV) tutarı
                    SpecialConsumptionTax = oivRounded,
                    // Tevkifat tutarı
                    Withholding = withholdingRounded,
                    // Genel toplam (ara tutar ve vergiler dahil)
                    GrandTotal = total,
                    // Yuvarlama farkı
                    Rounding = rounding,
                    // İstenen para birimine göre hesaplanan tutar
                    ExchangeRateTotal = exchangeRateTotal
                };
                // Total is given the same rounded discounted subtotal as SubTotal.
                result.Total = finalVat;
                // İşlem sonucu olarak hesaplanan detaylı bilgileri içeren result nesnesini başarıyla döndürüyoruz
                return Response<ItemPriceCalculationResponse>.SuccessResult(result);
            }
            catch (Exception ex)
            {
                // Hata durumunda hata mesajını dönüyoruz
                return Response<ItemPriceCalculationResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
            }
        }
    }
}
