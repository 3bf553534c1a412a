/*
 * Carries the invoice lines to recalculate, together with values for the whole request that the
 * handler copies onto every line before pricing it. These are the discount rates and amounts, the
 * withholding fraction and the general discount rate. The list of lines is required. The Swagger
 * attributes only describe the schema.
 */
using System.ComponentModel.DataAnnotations;
using MediatR;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Invoice.Dtos;
using ZensaRo.Application.Models.Invoice.Entity;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Invoice.BatchUpdateItemPriceCalculation;

/// <summary>
/// MediatR request answered by BatchUpdateItemPriceCalculationRequestHandler with a Response that
/// wraps the per-line results and the batch totals.
/// </summary>
public class BatchUpdateItemPriceCalculationRequest : IRequest<Response<BatchUpdateItemPriceCalculationResponse>>
{
    /// <summary>
    /// Hesaplanacak kalemler listesi
    /// </summary>
    [Required]
    [SwaggerSchema(
        Description = "Hesaplanacak kalemler listesi. JSON formatı: { \"items\": [ {...}, {...} ] }",
        Nullable = false)]
    public List<ItemPriceCalculations> Items { get; set; }
    
    // Genel Parametreler
    [SwaggerSchema("IskontoOrani1", Nullable = false)]
    public decimal? IskRate1 { get; set; }
    
    /// <summary>
    /// IskRate1 to IskRate6 each replace the matching DiscountRate on every line only when they are
    /// above zero, so null or 0 keeps the line's own rate and cannot clear it.
    /// </summary>
    [SwaggerSchema("IskontoOrani2", Nullable = false)]
    public decimal? IskRate2 { get; set; }
    
    [SwaggerSchema("IskontoOrani3", Nullable = false)]
    public decimal? IskRate3 { get; set; }
    
    [SwaggerSchema("IskontoOrani4", Nullable = false)]
    public decimal? IskRate4 { get; set; }
    
    [SwaggerSchema("IskontoOrani5", Nullable = false)]
    public decimal? IskRate5 { get; set; }
    
    [SwaggerSchema("IskontoOrani6", Nullable = false)]
    public decimal? IskRate6 { get; set; }

    /// <summary>
    /// IskAmount1 to IskAmount6 follow the same rule for each line's DiscountAmount: a positive
    /// value overrides, and null or 0 leaves the line untouched.
    /// </summary>
    [SwaggerSchema("IskontoTutar1", Nullable = false)]
    public decimal? IskAmount1 { get; set; }

    [SwaggerSchema("IskontoTutar2", Nullable = false)]
    public decimal? IskAmount2 { get; set; }

    [SwaggerSchema("IskontoTutar3", Nullable = false)]
    public decimal? IskAmount3 { get; set; }

    [SwaggerSchema("IskontoTutar4", Nullable = false)]
    public decimal? IskAmount4 { get; set; }

    [SwaggerSchema("IskontoTutar5", Nullable = false)]
    public decimal? IskAmount5 { get; set; }

    [SwaggerSchema("IskontoTutar6", Nullable = false)]
    public decimal? IskAmount6 { get; set; }

    [SwaggerSchema("IstisnaKodu", Nullable = false)]
    public string ExemptionCode { get; set; }
    
    /// <summary>
    /// WithholdingShare and WithholdingDenominator are non-nullable ints, so an omitted value
    /// arrives as 0. Withholding is copied onto the lines only when both are positive, for example
    /// 5 and 10.
    /// </summary>
    [SwaggerSchema("TevkifatPay", Nullable = false)]
    public int WithholdingShare { get; set; }
    
    [SwaggerSchema("TevkifatPayda", Nullable = false)]
    public int WithholdingDenominator { get; set; }
    
    [SwaggerSchema("BirimFiyat", Nullable = false)]
    public decimal? UnitPrice { get; set; }
    
    [SwaggerSchema("FiyatOran", Nullable = false)]
    public decimal? PriceRate { get; set; }
    
    [SwaggerSchema("KDVDahil", Nullable = false)]
    public string VatIncluded { get; set; }
    
    [SwaggerSchema("FiyatAktar", Nullable = false)]
    public decimal? TransferPrice { get; set; }
    
    [SwaggerSchema("DepoSecimi", Nullable = false)]
    public int? WarehouseSelection { get; set; }
    
    /// <param> Toplu arttır ve azalt butonları için</param>
    [SwaggerSchema("GenelIskontoGuncelle", Nullable = false)]
    public decimal? UpdateGeneralDiscount { get; set; }
}
