/*
 * Carries one stock-movement row for reporting. Each row combines the movement itself (dates,
 * document, quantities, prices, discounts, tax amounts) with copies of the product card's
 * settings, its group codes, the warehouse and the customer. Every property is nullable, so any
 * column can be missing, the ID fields included. The class has no logic: totals such as Amount,
 * AmountWithVAT and VATAmount are stored as given and are never derived from Price or Quantity
 * here. The data-annotation attributes only take effect where a framework reads them, such as
 * validation, column sizing in Entity Framework Core, or display formatting.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class vw_StockTransactionList
    {
        public int? StockID { get; set; }

        /// <summary>
        /// DatabaseGeneratedOption.None tells Entity Framework Core not to expect the store to
        /// produce this value, so the supplied value is kept as is.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int? StockMovementID { get; set; }

        /// <summary>
        /// Validation limits Type to two characters and InOut (below) to one; the codes they hold
        /// are not defined here.
        /// </summary>
        [StringLength(2)]
        public string? Type { get; set; }

        [StringLength(250)]
        public string? StockName { get; set; }

        /// <summary>
        /// Day comes before month, with a 24-hour clock and seconds. ApplyFormatInEditMode makes
        /// edit fields use this pattern instead of the culture default.
        /// </summary>
        [DisplayFormat(DataFormatString = "{0:dd.MM.yyyy HH:mm:ss}", ApplyFormatInEditMode = true)]
        [DataType(DataType.DateTime)]
        public DateTime? TransactionDate { get; set; }

        [StringLength(50)]
        public string? DocumentNumber { get; set; }

        [StringLength(500)]
        public string? DocumentType { get; set; }

        [StringLength(1)]
        public string? InOut { get; set; }

        /// <summary>
        /// Quantity and Unit hold the movement as entered, and BaseQuantity and BaseUnit hold it in
        /// the base unit. No conversion between the two happens in this class.
        /// </summary>
        public decimal? Quantity { get; set; }

        [StringLength(50)]
        public string? Unit { get; set; }

        public decimal? BaseQuantity { get; set; }

        [StringLength(50)]
        public string? BaseUnit { get; set; }

        public decimal? Price { get; set; }

        public decimal? Amount { get; set; }

        public int? WarehouseID { get; set; }

        [StringLength(250)]
        public string? WarehouseName { get; set; }

        /// <summary>
        /// The currency price and amount sit beside the local Price and Amount, but the row keeps
        /// no rate, so the two sides cannot be checked against each other here.
        /// </summary>
        public decimal? CurrencyPrice { get; set; }

        public decimal? CurrencyAmount { get; set; }

        [StringLength(50)]
        public string? Currency { get; set; }

        [StringLength(250)]
        public string? Description { get; set; }

        public decimal? VAT { get; set; }

        /// <summary>
        /// VATIncluded is text of up to eight characters, not a bool, so readers must compare
        /// strings.
        /// </summary>
        [StringLength(8)]
        public string? VATIncluded { get; set; }

        /// <summary>
        /// These six discounts are separate from the four PurchaseDiscount and four SalesDiscount
        /// fields further down; nothing here links them or defines how they stack.
        /// </summary>
        public decimal? Discount1 { get; set; }
        public decimal? Discount2 { get; set; }
        public decimal? Discount3 { get; set; }
        public decimal? Discount4 { get; set; }
        public decimal? Discount5 { get; set; }
        public decimal? Discount6 { get; set; }

        public int? Maturity { get; set; }
        /// <summary>
        /// The numerator over the denominator forms a fraction: 5 and 10 give 0.5. Either can be
        /// null and the denominator can be 0, so any division needs a guard.
        /// </summary>
        public int? WithholdingNumerator { get; set; }
        public int? WithholdingDenominator { get; set; }

        /// <summary>
        /// Six free-text descriptions of up to 500 characters each, in addition to the
        /// 250-character Description above.
        /// </summary>
        [StringLength(500)]
        public string? Description1 { get; set; }
        [StringLength(500)]
        public string? Description2 { get; set; }
        [StringLength(500)]
        public string? Description3 { get; set; }
        [StringLength(500)]
        public string? Description4 { get; set; }
        [StringLength(500)]
        public string? Description5 { get; set; }
        [StringLength(500)]
        public string? Description6 { get; set; }

        /// <summary>
        /// These totals are plain values. Whoever fills the row must keep them consistent with
        /// Price, Quantity, VAT and the discounts.
        /// </summary>
        public decimal? PriceWithVAT { get; set; }
        public decimal? AmountWithVAT { get; set; }
        public decimal? DiscountedAmount { get; set; }
        public decimal? DiscountAmount { get; set; }
        public decimal? VATAmount { get; set; }

        public int? ParentID { get; set; }

        [DisplayFormat(DataFormatString = "{0:dd.MM.yyyy HH:mm:ss}", ApplyFormatInEditMode = true)]
        [DataType(DataType.DateTime)]
        public DateTime? RecordDate { get; set; }

        [StringLength(100)]
        public string? CreatedBy { get; set; }
        /// <summary>
        /// Unlike TransactionDate and RecordDate, ModifiedDate has no display format, so it renders
        /// in the default culture format.
        /// </summary>
        public DateTime? ModifiedDate { get; set; }

        [StringLength(100)]
        public string? ModifiedBy { get; set; }

        /// <summary>
        /// The SCT figures are also stored as given, with no calculation linking SCT, PriceWithSCT,
        /// AmountWithSCT and SCTAmount.
        /// </summary>
        public decimal? SCT { get; set; }
        public decimal? PriceWithSCT { get; set; }
        public decimal? AmountWithSCT { get; set; }
        public decimal? SCTAmount { get; set; }
        public decimal? DiscountedPriceWithoutVAT { get; set; }

        public bool? Status { get; set; }

        [StringLength(50)]
        public string? StockCode { get; set; }

        [StringLength(50)]
        public string? Barcode { get; set; }

        [StringLength(50)]
        public string? MeasurementUnit { get; set; }

        /// <summary>
        /// Six group slots, each with a code of up to 50 characters and a name of up to 250. The
        /// numeric IDs follow as GroupCode1ID to GroupCode6ID; the code, name and ID with the same
        /// number belong together.
        /// </summary>
        [StringLength(50)]
        public string? GroupCode1 { get; set; }
        [StringLength(250)]
        public string? GroupName1 { get; set; }

        [StringLength(50)]
        public string? GroupCode2 { get; set; }
        [StringLength(250)]
        public string? GroupName2 { get; set; }

        [StringLength(50)]
        public string? GroupCode3 { get; set; }
        [StringLength(250)]
        public string? GroupName3 { get; set; }

        [StringLength(50)]
        public string? GroupCode4 { get; set; }
        [StringLength(250)]
        public string? GroupName4 { get; set; }

        [StringLength(50)]
        public string? GroupCode5 { get; set; }
        [StringLength(250)]
        public string? GroupName5 { get; set; }

        [StringLength(50)]
        public string? GroupCode6 { get; set; }
        [StringLength(250)]
        public string? GroupName6 { get; set; }

        public int? GroupCode1ID { get; set; }
        public int? GroupCode2ID { get; set; }
        public int? GroupCode3ID { get; set; }
        public int? GroupCode4ID { get; set; }
        public int? GroupCode5ID { get; set; }
        public int? GroupCode6ID { get; set; }
        public int? BrandID { get; set; }
        public int? ModelID { get; set; }
        public int? ColorID { get; set; }

        /// <summary>
        /// From here the fields describe the product rather than the movement, so rows with the
        /// same StockID carry the same copies.
        /// </summary>
        public decimal? VATPurchase { get; set; }
        public decimal? VATSale { get; set; }
        public decimal? SCTSpecial { get; set; }
        public decimal? StockSCT { get; set; }
        public decimal? SCTPrice { get; set; }

        public decimal? PurchaseDiscount1 { get; set; }
        public decimal? PurchaseDiscount2 { get; set; }
        public decimal? PurchaseDiscount3 { get; set; }
        public decimal? PurchaseDiscount4 { get; set; }

        public decimal? SalesDiscount1 { get; set; }
        public decimal? SalesDiscount2 { get; set; }
        public decimal? SalesDiscount3 { get; set; }
        public decimal? SalesDiscount4 { get; set; }

        public int? MaturityDay { get; set; }

        /// <summary>
        /// MinimumStock and MaximumStock hold the limits, and the warning and stop flags below only
        /// record settings; nothing in this class enforces them.
        /// </summary>
        public decimal? MinimumStock { get; set; }
        public decimal? MaximumStock { get; set; }

        public bool? LimitWarning { get; set; }
        public bool? StopOperationOutsideLimit { get; set; }

        public bool? NegativeBalanceWarning { get; set; }
        public bool? StopOperationInNegativeBalance { get; set; }

        public bool? LockStock { get; set; }

        [StringLength(50)]
        public string? SerialDefault { get; set; }
        public bool? UseSerialOnEntry { get; set; }
        public bool? UseSerialOnExit { get; set; }

        [StringLength(50)]
        public string? ManufacturerCode { get; set; }

        /// <summary>
        /// StockInfo, StockSeries, WarehouseTransferCode and GibDocumentNumber have no
        /// StringLength, so validation puts no length limit on them.
        /// </summary>
        public string? StockInfo { get; set; }

        public bool? Service { get; set; }

        public string? StockSeries { get; set; }

        public string? WarehouseTransferCode { get; set; }

        [StringLength(100)]
        public string? InvoiceGroupCode { get; set; }

        /// <summary>
        /// The salesperson and customer are held as text copies; the row has no customer ID to join
        /// on.
        /// </summary>
        [StringLength(100)]
        public string? SalespersonName { get; set; }

        [StringLength(100)]
        public string? CustomerCode { get; set; }
        [StringLength(250)]
        public string? CustomerName { get; set; }

        [StringLength(100)]
        public string? CustomerCity { get; set; }
        [StringLength(100)]
        public string? CustomerDistrict { get; set; }

        public string? GibDocumentNumber { get; set; }
    }
}
