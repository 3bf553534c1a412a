/*
 * Holds one cancelled instalment line with English member names, as a flat set of nullable
 * properties and no behaviour. Values are only stored: the discount, tax and total fields are
 * never recomputed from one another here, so they stay consistent only if the code that fills them
 * keeps them so. Null marks a value that was not supplied and is distinct from zero or false.
 * Numbered groups such as Discount1 to Discount6 are fixed properties rather than collections, so
 * their count changes only by editing this class.
 */
namespace ZensaRo.Application.Models.Invoice.Dtos;

public class InstallmentInvoiceCancelLinesDto
    {
        /// <summary>
        /// Row and NextRow are separate nullable ints. Nothing here orders them or keeps them
        /// distinct.
        /// </summary>
        public int? Row { get; set; }

        public int? NextRow { get; set; }

        public int? StockTransactionId { get; set; }

        public int? BranchId { get; set; }

        public int? StockId { get; set; }

        public string? StockCode { get; set; }

        public string? Barcode { get; set; }

        public string? StockName { get; set; }

        public DateTime? TransactionDate { get; set; }

        public string? DocumentNo { get; set; }

        public string? DocumentType { get; set; }

        public int? WarehouseId { get; set; }

        public int? SalesRepId { get; set; }

        /// <summary>
        /// InOut is a single char or null, so it cannot hold a longer code.
        /// </summary>
        public char? InOut { get; set; }

        /// <summary>
        /// Quantity and BaseQuantity each have their own unit string, and no conversion between
        /// them happens here.
        /// </summary>
        public decimal? Quantity { get; set; }

        public string? Unit { get; set; }

        public decimal? BaseQuantity { get; set; }

        public string? BaseUnit { get; set; }

        public decimal? Price { get; set; }

        public decimal? Amount { get; set; }

        public decimal? CurrencyPrice { get; set; }

        public int? CurrencyId { get; set; }

        public string? CurrencyCode { get; set; }

        public decimal? CurrencyAmount { get; set; }

        public string? Description { get; set; }

        public DateTime? CreatedDate { get; set; }

        public string? CreatedBy { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public string? ModifiedBy { get; set; }

        /// <summary>
        /// For a null IsDeleted, the test IsDeleted == true is false, while IsDeleted.Value throws.
        /// DeletedBy and DeletedDate are not set from it.
        /// </summary>
        public bool? IsDeleted { get; set; }

        public string? DeletedBy { get; set; }

        public DateTime? DeletedDate { get; set; }

        public decimal? ExchangeRate { get; set; }

        public decimal? Vat { get; set; }

        /// <summary>
        /// VatIncluded is a string, so treat it as text rather than a flag.
        /// </summary>
        public string? VatIncluded { get; set; }

        public decimal? VatUnitPrice { get; set; }

        public decimal? VatAmount { get; set; }

        /// <summary>
        /// There is no link in code between DiscountN and DiscountAmountN below. Each of the twelve
        /// slots is set on its own.
        /// </summary>
        public decimal? Discount1 { get; set; }

        public decimal? Discount2 { get; set; }

        public decimal? Discount3 { get; set; }

        public decimal? Discount4 { get; set; }

        public decimal? Discount5 { get; set; }

        public decimal? Discount6 { get; set; }

        public decimal? DiscountAmount1 { get; set; }

        public decimal? DiscountAmount2 { get; set; }

        public decimal? DiscountAmount3 { get; set; }

        public decimal? DiscountAmount4 { get; set; }

        public decimal? DiscountAmount5 { get; set; }

        public decimal? DiscountAmount6 { get; set; }

        /// <summary>
        /// DiscountedAmount, TotalDiscount and VatDiscountedAmount are stored figures, not sums of
        /// the discount slots. Editing a slot without updating these leaves them stale.
        /// </summary>
        public decimal? DiscountedAmount { get; set; }
        
        public decimal? TotalDiscount { get; set; }

        public decimal? VatDiscountedAmount { get; set; }

        public int? Maturity { get; set; }

        /// <summary>
        /// WithholdingShare and WithholdingBase are ints that may be null or zero. Cast to decimal
        /// before dividing, because int division gives 2 / 10 = 0.
        /// </summary>
        public int? WithholdingShare { get; set; }

        public int? WithholdingBase { get; set; }

        public string? Note1 { get; set; }

        public string? Note2 { get; set; }
        
        public string? Note3 { get; set; }

        public string? Note4 { get; set; }

        public string? Note5 { get; set; }

        public string? Note6 { get; set; }

        /// <summary>
        /// VatTotal and VatAmount are separate stored values, and neither is computed from the
        /// other.
        /// </summary>
        public decimal? VatTotal { get; set; }

        public char? Serial { get; set; }

        public bool? LimitWarning { get; set; }

        public bool? NegativeBalanceWarning { get; set; }

        /// <summary>
        /// These limit and balance flags are independent bool? values, with null distinct from
        /// false.
        /// </summary>
        public bool? StopIfOverLimit { get; set; }

        public bool? StopIfNegativeBalance { get; set; }

        public decimal? MinimumStock { get; set; }

        public decimal? MaximumStock { get; set; }

        public decimal? OldQuantity { get; set; }

        public int? ConnectionId { get; set; }

        public string? ConnectionDocumentNo { get; set; }

        public bool? IsService { get; set; }

        /// <summary>
        /// GuidId is unchecked text and compares case-sensitively under ==.
        /// </summary>
        public string? GuidId { get; set; }

        public decimal? ExcludedVatUnitPrice { get; set; }

        public decimal? ExcludedVatDiscountedUnitPrice { get; set; }

        public decimal? SpecialConsumptionTax { get; set; }

        public decimal? SctUnitPrice { get; set; }
        
        public decimal? SctAmount { get; set; }

        public decimal? SctTotal { get; set; }

        public string? SctDescription { get; set; }

        public string? CttDescription { get; set; }

        public string? StockSeries { get; set; }

        /// <summary>
        /// ExemptionCode, WithholdingCode, CttCode and SctCode are ints, so leading zeros are
        /// dropped and non-numeric codes cannot be stored.
        /// </summary>
        public int? ExemptionCode { get; set; }

        public string? ExemptionDescription { get; set; }

        public int? WithholdingCode { get; set; }

        public string? WithholdingDescription { get; set; }

        public int? CttCode { get; set; }

        public int? SctCode { get; set; }

        public decimal? CommunicationTax { get; set; }

        public decimal? CttUnitPrice { get; set; }

        public decimal? CttAmount { get; set; }

        public decimal? CttTotal { get; set; }

        public string? CustomsTariffNo { get; set; }

        public string? DeliveryAddress { get; set; }

        public string? DeliveryCountry { get; set; }
        
        public string? DeliveryCity { get; set; }
        
        public string? DeliveryCondition { get; set; }

        public string? TransportType { get; set; }

        public string? PackageType { get; set; }

        /// <summary>
        /// BoxQuantity holds whole counts only; SpecificGravity below is the only decimal measure
        /// of its kind.
        /// </summary>
        public int? BoxQuantity { get; set; }

        public int? GroupCode1Id { get; set; }

        public decimal? SpecificGravity { get; set; }
    }
