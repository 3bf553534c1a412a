/*
 * Carries the document totals and per-line price results that ItemPriceCalculationRequestHandler
 * returns inside a Response.
 */
using ZensaRo.Application.Models.Invoice.Dtos;
using ZensaRo.Application.Models.Stock.Dtos;
using MediatR;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Invoice.ItemPriceCalculation
{
    public class ItemPriceCalculationResponse
    {
        /// <summary>
        /// Holds the same rounded discounted subtotal as SubTotal.
        /// </summary>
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
        /// <summary>
        /// Grand total minus the rounded sum of line amounts excluding VAT.
        /// </summary>
        public decimal Rounding { get; set; }
        public decimal ExchangeRateTotal { get; set; }

        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<PriceCalculationResults> priceCalculationResults { get; set; } = new List<PriceCalculationResults>();
    }
}
