/*
 * Recalculates prices for a batch of invoice lines. After a permission check and an empty-list
 * check, it reads stock parameters for module 1 to learn the decimal places. It then copies any
 * request-wide discounts and withholding onto every line, prices each line with
 * StokFiyatHesaplayici and sums the per-line results. The sums are rounded away from zero to the
 * configured total precision and returned with the line results. The first loop mutates the line
 * objects and the second loop reads them, so the copying must finish before any calculation. Every
 * exception ends in a failed Response instead of propagating.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using MediatR;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Extensions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Invoice.Dtos;
using ZensaRo.Application.Models.Parameter.Entity;
using ZensaRo.Application.Parameters;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;

namespace ZensaRo.Application.Features.Invoice.BatchUpdateItemPriceCalculation;

/// <summary>
/// Holds only the stored procedure repository and the permission service, so each Handle call keeps
/// its own state in locals.
/// </summary>
public class BatchUpdateItemPriceCalculationRequestHandler : IRequestHandler<BatchUpdateItemPriceCalculationRequest, Response<BatchUpdateItemPriceCalculationResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    
    public BatchUpdateItemPriceCalculationRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }
    
    public async Task<Response<BatchUpdateItemPriceCalculationResponse>> Handle(BatchUpdateItemPriceCalculationRequest request, CancellationToken cancellationToken)
    {
        try
        {
            #region Kontrol

            // The ForbiddenException thrown here is caught by this method's own catch. A user
            // without the Fatura permission therefore receives a failed Response carrying the
            // exception text, not a thrown error.
            if (!_permission.UserPermissions.Fatura)
            {
                throw new ForbiddenException();
            }

            // A null list and an empty list both return a failure before any parameter query is
            // made.
            if (request.Items == null || request.Items.Count == 0)
            {
                return Response<BatchUpdateItemPriceCalculationResponse>.Fail([ "Hesaplanacak kalem bulunamadı." ]);
            }
            #endregion

            #region Parametreler
            var parameters = new Dictionary<string, object>
            {
                { "Modul", "1" }
            };

            // Stock parameters are read for module 1. Each row carries a name and a value, and
            // only the three names handled in the switch below are used.
            var dt_param = await _storedProcedureRepository.ExecuteQueryAsync<Parametre>("p_StokParametreleri", parameters);
            
            GenelParametre genelParametre = new GenelParametre();
        
            foreach (var item in dt_param.Data)
            {
                var deger = item.Deger?.ToString() ?? null;

                // Rows with a null or empty value are skipped, so a blank row leaves any earlier
                // value in place.
                if (!string.IsNullOrEmpty(deger))
                {
                    switch (item.ParametreAdi)
                    {
                        // OndalikFiyat sets both Ondalik and OndalikFiyat, while Ondalik sets only
                        // Ondalik, so whichever of these two rows is read last decides Ondalik.
                        case "OndalikFiyat":
                            genelParametre.Ondalik = deger;
                            genelParametre.OndalikFiyat = deger;
                            break;
                        case "GenelToplamOndalik":
                            genelParametre.GenelToplamOndalik = deger;
                            break;
                        case "Ondalik":
                            genelParametre.Ondalik = deger;
                            break;
                    }
                }
            }
            
            // Totals are rounded to one more decimal place than GenelToplamOndalik; for example, a
            // value of 2 gives 3 places. A non-numeric value makes Convert.ToInt32 throw, and the
            // catch turns that into a failed response.
            int toplamOndalikBasamak = Convert.ToInt32(genelParametre.GenelToplamOndalik) + 1;

                #endregion
            
            #region Teknik Hesaplamalar
            
            // Hesaplayıcı
            var hesaplayici = new StokFiyatHesaplayici
            {
                OndalikBasamakSayisi = Convert.ToInt32(genelParametre.OndalikFiyat)
            };
            
            // Tüm kalemleri hesapla
            var calculatedItems = new List<PriceCalculationResults>();
            // Running sums over all lines. totalCalculatedVat and totalPaidVat both receive the
            // same KdvTutari values.
            decimal grandTotalNet = 0, totalDiscount = 0, totalCalculatedVat = 0, totalPaidVat = 0;
            decimal totalOtv = 0, totalOiv = 0, totalSaticiKdv = 0;
            
            // Önce parse'ları yapalım
            foreach (var kalem in request.Items)
            {
                // Parse ve validasyonlar
                if (request.IskRate1 != null && request.IskRate1 > 0)
                    kalem.DiscountRate1 = request.IskRate1.Value;

                // Each request-wide rate overrides the line's own rate only when it is greater
                // than zero. Null or zero leaves the line's value untouched.
                if (request.IskRate2 != null && request.IskRate2 > 0)
                    kalem.DiscountRate2 = request.IskRate2.Value;

                if (request.IskRate3 != null && request.IskRate3 > 0)
                    kalem.DiscountRate3 = request.IskRate3.Value;

                if (request.IskRate4 != null && request.IskRate4 > 0)
                    kalem.DiscountRate4 = request.IskRate4.Value;

                if (request.IskRate5 != null && request.IskRate5 > 0)
                    kalem.DiscountRate5 = request.IskRate5.Value;

                if (request.IskRate6 != null && request.IskRate6 > 0)
                    kalem.DiscountRate6 = request.IskRate6.Value;
                 
                

                if (request.IskAmount1 != null && request.IskAmount1 > 0)
                    kalem.DiscountAmount1 = request.IskAmount1.Value;

                // A lifted comparison on a nullable decimal is false for null, so these checks
                // behave the same as the explicit null-and-positive test used for IskAmount1.
                if (request.IskAmount2 > 0)
                    kalem.DiscountAmount2 = request.IskAmount2.Value;

                if (request.IskAmount3 > 0)
                    kalem.DiscountAmount3 = request.IskAmount3.Value;

                if (request.IskAmount4 > 0)
                    kalem.DiscountAmount4 = request.IskAmount4.Value;

                if (request.IskAmount5 > 0)
                    kalem.DiscountAmount5 = request.IskAmount5.Value;

                if (request.IskAmount6 > 0)
                    kalem.DiscountAmount6 = request.IskAmount6.Value;
                
                // Tevkifat varsa ata
                   
                if (request.WithholdingShare > 0 && request.WithholdingDenominator > 0)
                {
                    // Withholding is copied only when both parts are positive; otherwise the line
                    // keeps its own fraction, and a zero denominator never reaches the line from
                    // this loop.
                    kalem.WithholdingNumerator = request.WithholdingShare;
                    kalem.WithholdingDenominator = request.WithholdingDenominator;
                }
            }
            
            // Hesaplamalar
            foreach (var item in request.Items)
            {
                // Every line is calculated in local currency. The exchange rate is fixed at 1 and
                // the general discount amount at 0. The general discount rate comes from
                // UpdateGeneralDiscount, or 0 when it is null, and is the same for all lines.
                var hesaplamaParametre = new FiyatHesaplamaParametreleri
                {
                    Miktar = item.Quantity,
                    BirimFiyat = item.UnitPrice,
                    KdvDahil = item.IsVatIncluded,
                    KdvOrani = item.VatRate,
                    OtvOrani = item.OtvRate,
                    OivOrani = item.OivRate,
                    TevkifatPay = item.WithholdingNumerator ?? null,
                    TevkifatPayda = item.WithholdingDenominator ?? null,
                    IskontoOrani1 = item.DiscountRate1,
                    IskontoOrani2 = item.DiscountRate2,
                    IskontoOrani3 = item.DiscountRate3,
                    IskontoOrani4 = item.DiscountRate4,
                    IskontoOrani5 = item.DiscountRate5,
                    IskontoOrani6 = item.DiscountRate6,
                    IskontoTutari1 = item.DiscountAmount1,
                    IskontoTutari2 = item.DiscountAmount2,
                    IskontoTutari3 = item.DiscountAmount3,
                    IskontoTutari4 = item.DiscountAmount4,
                    IskontoTutari5 = item.DiscountAmount5,
                    IskontoTutari6 = item.DiscountAmount6,
                    GenelIndirimOran = request.UpdateGeneralDiscount ?? 0,
                    GenelIndirimTutar = 0,
                    DovizKuru = 1,
                    DovizliIslem = false
                };

                // The same calculator instance, set to the OndalikFiyat precision, is reused for
                // every line.
                var result = hesaplayici.HesaplaFiyat(hesaplamaParametre);
                
                var priceCalculationResults = new PriceCalculationResults
                {
                    UnitPriceExclVAT = result.KdvsizBirimFiyat,
                    UnitPriceInclVAT = result.KdvliBirimFiyat,
                    UnitPriceInclExciseTax = result.OtvliBirimFiyat,
                    UnitPriceInclSpecialTax = result.OivliBirimFiyat,
                    AmountExclVAT = result.KdvsizTutar,
                    AmountInclVAT = result.KdvliTutar,
                    AmountInclOtv = result.OtvliTutar,
                    AmountInclOiv = result.OivliTutar,
                    VATAmount = result.KdvTutari,
                    OtvAmount = result.OtvTutari,
                    OivAmount = result.OivTutari,
                    WithholdingVAT = result.TevkifatKdv,
                    SellerVAT = result.SaticiKdv,
                    DiscountAmount1 = result.IskontoTutari1,
                    DiscountAmount2 = result.IskontoTutari2,
                    DiscountAmount3 = result.IskontoTutari3,
                    DiscountAmount4 = result.IskontoTutari4,
                    DiscountAmount5 = result.IskontoTutari5,
                    DiscountAmount6 = result.IskontoTutari6,
                    TotalDiscountAmount = result.ToplamIskontoTutari,
                    GeneralDiscountRate = result.GenelIndirimOran,
                    GeneralDiscountAmount = result.GenelIndirimTutar,
                    DiscountedAmount = result.IndirimliTutar,
                    DiscountedAmountIncludingVat = result.KdvliIndirimliTutar,
                    DiscountedUnitPriceExcludingVat = result.KdvsizIndirimliBirimFiyat,
                    CurrencyUnitPrice = result.DovizBirimFiyat,
                    CurrencyAmount = result.DovizTutar,
                    NetAmount = result.NetTutar
                };
                
                // Line results are added in request order, so priceCalculationResults[i] belongs
                // to Items[i].
                calculatedItems.Add(priceCalculationResults);
                // The sums use the per-line values exactly as the calculator returns them;
                // rounding is applied once, to the totals below.
                grandTotalNet += result.IndirimliTutar;
                totalDiscount += result.ToplamIskontoTutari;
                totalCalculatedVat += result.KdvTutari;
                totalPaidVat += result.KdvTutari;
                totalOtv += result.OtvTutari;
                totalOiv += result.OivTutari;
                
                // Only positive TevkifatKdv values are added to totalSaticiKdv.
                if (result.TevkifatKdv > 0)
                    totalSaticiKdv += result.TevkifatKdv;
            }
            
            // Yuvarlama
            var genelToplam = Math.Round(grandTotalNet, toplamOndalikBasamak, MidpointRounding.AwayFromZero);
            // All totals use MidpointRounding.AwayFromZero. With 3 places, 2.0005 becomes 2.001,
            // where the default to-even rounding would give 2.000.
            var toplamIskonto = Math.Round(totalDiscount, toplamOndalikBasamak, MidpointRounding.AwayFromZero);
            var toplamKdv = Math.Round(totalPaidVat, toplamOndalikBasamak, MidpointRounding.AwayFromZero);
            var toplamOtv = Math.Round(totalOtv, toplamOndalikBasamak, MidpointRounding.AwayFromZero);
            var toplamOiv = Math.Round(totalOiv, toplamOndalikBasamak, MidpointRounding.AwayFromZero);
            var toplamSaticiKdv = Math.Round(totalSaticiKdv, toplamOndalikBasamak, MidpointRounding.AwayFromZero);
            // Adds VAT, OTV and OIV to the net and subtracts the withheld part, all taken from
            // already rounded totals. Example: net 100, VAT 20, withholding 10 and no OTV or OIV
            // give 110.
            var toplamVergiliTutar = Math.Round(genelToplam + toplamKdv - toplamSaticiKdv + toplamOtv + toplamOiv, toplamOndalikBasamak, MidpointRounding.AwayFromZero);
            // The taxed total minus the net, which is 10 in the example above; it is returned as
            // Rounding.
            var toplamGenelToplam = toplamVergiliTutar - genelToplam;
            
            #endregion
            
            // Total adds the rounded discount back onto the net subtotal. Both discount fields
            // carry the same sum and both VAT fields the same VAT. ExchangeRateTotal equals
            // GrandTotal because every line uses rate 1.
            return Response<BatchUpdateItemPriceCalculationResponse>.SuccessResult(new ZensaRo.Application.Features.Invoice.BatchUpdateItemPriceCalculation.BatchUpdateItemPriceCalculationResponse
            {
                priceCalculationResults = calculatedItems,
                SubTotal = genelToplam,
                LineDiscount = toplamIskonto,
                TotalDiscount = toplamIskonto,
                CalculatedVat = toplamKdv,
                PaidVat = toplamKdv,
                ExciseDuty = toplamOtv,
                SpecialConsumptionTax = toplamOiv,
                Withholding = toplamSaticiKdv,
                Total = genelToplam + toplamIskonto,
                GrandTotal = toplamVergiliTutar,
                Rounding = toplamGenelToplam,
                ExchangeRateTotal = toplamVergiliTutar
            });
        }
        catch (Exception ex)
        {
            // Any exception, whether from the permission check, the parameter parsing or the
            // database, is reported as a single failure message with the exception text appended.
            return Response<BatchUpdateItemPriceCalculationResponse>.Fail(
                new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" }
            );
        }
    }
}
