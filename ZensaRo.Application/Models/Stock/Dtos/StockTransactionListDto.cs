/*
 * Carries one stock movement line per row together with the stock card fields joined onto it, plus
 * a separate summary type for sums over such rows. Both types only hold data: every total,
 * discount and tax field arrives already filled, and nothing here keeps them consistent with each
 * other. Almost every property is nullable, so readers must tell a missing value apart from a
 * zero.
 */
using ZensaRo.Application.Models.General.Dtos;

namespace ZensaRo.Application.Models.Stock.Dtos
{
    /// <summary>
    /// Flat row that mixes line values (quantities, prices, discounts, taxes) with stock master
    /// values such as VatPurchase, MinimumStock and the six group code, name and id triples, so one
    /// row needs no further lookups.
    /// </summary>
    public class StockTransactionListDto
    {
        /// <summary>
        /// Balance is carried on each row next to Quantity, and nothing in this type derives it
        /// from the other fields.
        /// </summary>
        public decimal? Balance { get; set; }
        public int? StockId { get; set; }
        public int? StockTransactionId { get; set; }
        /// <summary>
        /// Type is the one string here declared without ?, yet it has no initializer, so a new
        /// instance still holds null until it is set.
        /// </summary>
        public string Type { get; set; }
        public string? SalesRepresentativeName { get; set; }
        public string? StockName { get; set; }
        public DateTime? TransactionDate { get; set; }
        public string? DocumentNo { get; set; }
        public string? DocumentType { get; set; }
        public string? InOut { get; set; }
        public decimal? Quantity { get; set; }
        public string? Unit { get; set; }
        public decimal? BaseQuantity { get; set; }
        public string? BaseUnit { get; set; }
        public decimal? Price { get; set; }
        public decimal? Amount { get; set; }
        public int? WarehouseId { get; set; }
        public string? WarehouseName { get; set; }
        public decimal? CurrencyPrice { get; set; }
        public decimal? CurrencyAmount { get; set; }
        public string? Currency { get; set; }
        public string? Description { get; set; }
        public decimal? Vat { get; set; }
        /// <summary>
        /// VatIncluded is a string, not a bool like the flags further down, so checks against it
        /// compare text.
        /// </summary>
        public string? VatIncluded { get; set; }
        public decimal? Discount1 { get; set; }
        public decimal? Discount2 { get; set; }
        public decimal? Discount3 { get; set; }
        public decimal? Discount4 { get; set; }
        public decimal? Discount5 { get; set; }
        public decimal? Discount6 { get; set; }
        /// <summary>
        /// Maturity here and MaturityDay further down are separate fields, and neither one fills
        /// the other.
        /// </summary>
        public int? Maturity { get; set; }
        /// <summary>
        /// Numerator and denominator are ints, so dividing them directly truncates: 2 / 10 gives 0,
        /// while casting to decimal first gives 0.2. Neither value is checked for null or zero.
        /// </summary>
        public int? WithholdingNumerator { get; set; }
        public int? WithholdingDenominator { get; set; }
        public string? Description1 { get; set; }
        public string? Description2 { get; set; }
        public string? Description3 { get; set; }
        public string? Description4 { get; set; }
        public string? Description5 { get; set; }
        public string? Description6 { get; set; }
        public decimal? VatIncludedUnitPrice { get; set; }
        public decimal? VatIncludedAmount { get; set; }
        public decimal? DiscountedAmount { get; set; }
        public decimal? DiscountAmount { get; set; }
        public decimal? VatAmount { get; set; }
        public int? ParentId { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string? CreatedBy { get; set; }
        public DateTime? UpdatedDate { get; set; }
        public string? UpdatedBy { get; set; }
        public decimal? ExciseTax { get; set; }
        public decimal? ExciseTaxUnitPrice { get; set; }
        public decimal? ExciseTaxAmount { get; set; }
        public decimal? ExciseTaxValue { get; set; }
        public decimal? VatExcludedDiscountedUnitPrice { get; set; }
        public bool? Status { get; set; }
        public string? StockCode { get; set; }
        public string? Barcode { get; set; }
        public string? MeasurementUnit { get; set; }
        public string? GroupCode1 { get; set; }
        public string? GroupName1 { get; set; }
        public string? GroupCode2 { get; set; }
        public string? GroupName2 { get; set; }
        public string? GroupCode3 { get; set; }
        public string? GroupName3 { get; set; }
        public string? GroupCode4 { get; set; }
        public string? GroupName4 { get; set; }
        public string? GroupCode5 { get; set; }
        public string? GroupName5 { get; set; }
        public string? GroupCode6 { get; set; }
        public string? GroupName6 { get; set; }
        public int? GroupCode1Id { get; set; }
        public int? GroupCode2Id { get; set; }
        public int? GroupCode3Id { get; set; }
        public int? GroupCode4Id { get; set; }
        public int? GroupCode5Id { get; set; }
        public int? GroupCode6Id { get; set; }
        public int? BrandId { get; set; }
        public int? ModelId { get; set; }
        public int? ColorId { get; set; }
        public decimal? VatPurchase { get; set; }
        public decimal? VatSale { get; set; }
        public decimal? SpecialCommunicationTax { get; set; }
        public decimal? StockExciseTax { get; set; }
        public decimal? ExciseTaxPrice { get; set; }
        /// <summary>
        /// Purchase and sale discounts stop at four, while the line discounts above run to six.
        /// These are named SaleDiscount here but SalesDiscount on vw_StockListDto, which matters to
        /// any mapping by name.
        /// </summary>
        public decimal? PurchaseDiscount1 { get; set; }
        public decimal? PurchaseDiscount2 { get; set; }
        public decimal? PurchaseDiscount3 { get; set; }
        public decimal? PurchaseDiscount4 { get; set; }
        public decimal? SaleDiscount1 { get; set; }
        public decimal? SaleDiscount2 { get; set; }
        public decimal? SaleDiscount3 { get; set; }
        public decimal? SaleDiscount4 { get; set; }
        public int? MaturityDay { get; set; }
        public decimal? MinimumStock { get; set; }
        public decimal? MaximumStock { get; set; }
        public bool? LimitWarning { get; set; }
        public bool? StopProcessOutsideLimit { get; set; }
        public bool? NegativeBalanceWarning { get; set; }
        public bool? StopProcessOnNegativeBalance { get; set; }
        public bool? LockStock { get; set; }
        public string? SerialDefaultValue { get; set; }
        public bool? UseSerialOnEntry { get; set; }
        public bool? UseSerialOnExit { get; set; }
        public string? ManufacturerCode { get; set; }
        public string? StockInfo { get; set; }
        public bool? Service { get; set; }
        public string? StockSeries { get; set; }
        public string? WarehouseTransferCode { get; set; }
        public string? InvoiceGroupCode { get; set; }
        public string? CustomerName { get; set; }
        public string? CustomerCode { get; set; }
        public string? GibDocumentNo { get; set; }
        public string? CustomerDistrict { get; set; }
        public string? CustomerCity { get; set; }
    }

    /// <summary>
    /// Holds four sums that split quantity and amount into incoming and outgoing. It has no link to
    /// the rows it sums, so the producer must compute it over the same filtered set of lines.
    /// </summary>
    public class StockTransactionListTotalDto
    {
        public decimal? IncomingQuantity { get; set; }
        public decimal? OutgoingQuantity { get; set; }
        public decimal? IncomingAmount { get; set; }
        public decimal? OutgoingAmount { get; set; }
    }
}
