/*
 * Holds the per-line price results, in request order, plus the rounded batch totals that the
 * handler computes from them.
 */
using ZensaRo.Application.Models.Invoice.Dtos;

namespace ZensaRo.Application.Features.Invoice.BatchUpdateItemPriceCalculation;

public class BatchUpdateItemPriceCalculationResponse
{
    /// <summary>
    /// Starts as an empty list, so a response built without lines serializes an empty array instead
    /// of null.
    /// </summary>
    public List<PriceCalculationResults> priceCalculationResults { get; set; } = new List<PriceCalculationResults>();
    public decimal Total { get; set; }

    public decimal SubTotal { get; set; }

    public decimal CalculatedVat { get; set; }

    public decimal PaidVat { get; set; }

    public decimal LineDiscount { get; set; }

    public decimal AdditionalDiscount { get; set; }

    public decimal TotalDiscount { get; set; }

    public decimal ExciseDuty { get; set; }

    public decimal SpecialConsumptionTax { get; set; }

    public decimal Withholding { get; set; }

    public decimal GrandTotal { get; set; }

    public decimal Rounding { get; set; }

    public decimal ExchangeRateTotal { get; set; }
    
}
