/*
 * Carries one stock whose price has changed, as a flat row for callers. It holds identity, barcode
 * and its description, status, created and updated dates, balance, four sale and four purchase
 * prices, group IDs, VAT and other tax values, eight discount slots and stock limits. It holds no
 * logic. Every value is nullable and set by the producer.
 */
using System;

namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class StocksWithChangingPriceDto
    {
        /// <summary>
        /// Quantity is int?, so unlike the decimal Balance it holds whole numbers only: 2.5 cannot
        /// be stored here.
        /// </summary>
        public int? Quantity { get; set; }
        public string BarcodeDescription { get; set; }
        public int? StockId { get; set; }
        public string StockName { get; set; }
        public string StockCode { get; set; }
        public bool? Status { get; set; }
        public string Barcode { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? UpdatedDate { get; set; }
        public decimal? Balance { get; set; }
        public decimal? SalePrice1 { get; set; }
        public decimal? SalePrice2 { get; set; }
        public decimal? SalePrice3 { get; set; }
        public decimal? SalePrice4 { get; set; }
        public decimal? PurchasePrice1 { get; set; }
        public decimal? PurchasePrice2 { get; set; }
        public decimal? PurchasePrice3 { get; set; }
        public decimal? PurchasePrice4 { get; set; }
        /// <summary>
        /// These group IDs are spelled Id rather than ID as in the other stock types, which matters
        /// to any copy that matches property names.
        /// </summary>
        public int? GroupCode1Id { get; set; }
        public int? GroupCode2Id { get; set; }
        public int? GroupCode3Id { get; set; }
        public int? GroupCode4Id { get; set; }
        public int? GroupCode5Id { get; set; }
        public int? GroupCode6Id { get; set; }
        public decimal? VatPurchase { get; set; }
        public decimal? VatSale { get; set; }
        /// <summary>
        /// SpecialConsumptionTax, ExciseTax and ExciseTaxPrice are separate values, and this type
        /// does not relate or derive one from another.
        /// </summary>
        public decimal? SpecialConsumptionTax { get; set; }
        public decimal? ExciseTax { get; set; }
        public decimal? ExciseTaxPrice { get; set; }
        public decimal? DiscountPurchase1 { get; set; }
        public decimal? DiscountPurchase2 { get; set; }
        public decimal? DiscountPurchase3 { get; set; }
        public decimal? DiscountPurchase4 { get; set; }
        public decimal? DiscountSale1 { get; set; }
        public decimal? DiscountSale2 { get; set; }
        public decimal? DiscountSale3 { get; set; }
        public decimal? DiscountSale4 { get; set; }
        public decimal? MinimumStock { get; set; }
        public decimal? MaximumStock { get; set; }
    }
}
