/*
 * Mirrors one stock list view row with every stock card column: codes, tax rates and discounts,
 * limits, serial settings, service pricing, recipe data, and four purchase and four sale prices.
 * The unit and document lists are marked NotMapped, so a mapping built from the data annotations
 * skips them and they must be filled after the row is read. StockID is the only plain int, so an
 * unset instance reports 0, while every other scalar is nullable.
 */
using ZensaRo.Application.Models.General.Dtos;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class vw_StockListDto
    {
        public int StockID { get; set; }
        public bool? Status { get; set; }
        public DateTime? RecordDate { get; set; }
        public string? StockCode { get; set; }
        public string? StockName { get; set; }   
        public string? Barcode { get; set; }
        public string? UnitOfMeasure { get; set; }
        public int? GroupCode1ID { get; set; }
        public int? GroupCode2ID { get; set; }
        public int? GroupCode3ID { get; set; }
        public int? GroupCode4ID { get; set; }
        public int? GroupCode5ID { get; set; }
        public int? GroupCode6ID { get; set; }
        public decimal? VatPurchase { get; set; }
        public decimal? VatSale { get; set; }
        /// <summary>
        /// OIV and OTV keep their names as given, and OTVPrice, OIVCode and OTVCode pair with them
        /// further down.
        /// </summary>
        public decimal? OIV { get; set; }
        public decimal? OTV { get; set; }
        public decimal? OTVPrice { get; set; }
        /// <summary>
        /// As on the transaction line, these ints truncate when divided directly: 1 / 2 gives 0, so
        /// convert to decimal before dividing.
        /// </summary>
        public int? WithholdingNumerator { get; set; }
        public int? WithholdingDenominator { get; set; }
        public decimal? PurchaseDiscount1 { get; set; }
        public decimal? PurchaseDiscount2 { get; set; }
        public decimal? PurchaseDiscount3 { get; set; }
        public decimal? PurchaseDiscount4 { get; set; }
        /// <summary>
        /// Spelled SalesDiscount here but SaleDiscount on StockTransactionListDto. Likewise, DueDay
        /// and SerialPrefix stand where that type has MaturityDay and SerialDefaultValue, so
        /// name-based mapping between the two misses them.
        /// </summary>
        public decimal? SalesDiscount1 { get; set; }
        public decimal? SalesDiscount2 { get; set; }
        public decimal? SalesDiscount3 { get; set; }
        public decimal? SalesDiscount4 { get; set; }
        public int? DueDay { get; set; }
        public decimal? MinimumStock { get; set; }
        public decimal? MaximumStock { get; set; }
        public bool? LimitWarning { get; set; }
        public bool? StopProcessOutsideLimit { get; set; }
        public bool? NegativeBalanceWarning { get; set; }
        public bool? StopProcessOnNegativeBalance { get; set; }
        public bool? LockStock { get; set; }
        public int? WarehouseID { get; set; }
        public string? SerialPrefix { get; set; }
        public bool? UseSerialOnEntry { get; set; }
        public bool? UseSerialOnExit { get; set; }
        public string? ManufacturerCode { get; set; }
        public string? StockInfo { get; set; }
        public string? Description1 { get; set; }
        public string? Description2 { get; set; }
        public string? Description3 { get; set; }
        public string? Description4 { get; set; }
        public int? ManufacturerCompanyID { get; set; }
        public int? BrandID { get; set; }
        public int? ModelID { get; set; }
        public int? ColorID { get; set; }
        public int? SizeID { get; set; }
        public int? QualityID { get; set; }
        public decimal? ServicePrice { get; set; }
        public decimal? ServiceCurrencyPrice { get; set; }
        public int? ServiceCurrencyID { get; set; }
        public bool? Service { get; set; }
        public string? CreatedBy { get; set; }
        public string? ModifiedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
        /// <summary>
        /// Deletion is recorded on the row itself in IsDeleted, DeletedBy and DeletedDate, and
        /// nothing in this type hides a row whose IsDeleted is true.
        /// </summary>
        public bool? IsDeleted { get; set; }
        public string? DeletedBy { get; set; }
        public DateTime? DeletedDate { get; set; }
        public bool? IsModified { get; set; }
        public int? MainStockID { get; set; }
        public string? BaseUnit { get; set; }
        public bool? ScaleProduct { get; set; }
        public int? DefaultWarehouse { get; set; }
        public decimal? MinimumPrice { get; set; }
        /// <summary>
        /// Raw bytes held in a nullable array; this type gives them no structure.
        /// </summary>
        public byte[]? ModelDataTable { get; set; }
        public bool? PriceType { get; set; }
        public string? DimensionGroupCode { get; set; }
        public Guid? DimensionGuid { get; set; }
        public bool? IsRecipeMainProduct { get; set; }
        public bool? IsMenu { get; set; }
        public string? CalorieValue { get; set; }
        public string? CookingTime { get; set; }
        public string? AllergenWarning { get; set; }
        public int? ProductionPlaceID { get; set; }
        public bool? DomesticProduction { get; set; }
        public int? SalespersonRate { get; set; }
        public string? ExceptionDescription { get; set; }
        public string? WithholdingCode { get; set; }
        public string? OTVCode { get; set; }
        public string? OIVCode { get; set; }
        public string? GlobalUnitOfMeasureCode { get; set; }
        public string? ExceptionCode { get; set; }
        public string? GTIPNumber { get; set; }
        public decimal? SpecificMass { get; set; }
        /// <summary>
        /// Prices are flattened into four numbered purchase fields and four numbered sale fields,
        /// unlike StPriceInfo, which carries one price per row with its Order.
        /// </summary>
        public decimal? PurchasePrice1 { get; set; }
        public decimal? PurchasePrice2 { get; set; }
        public decimal? PurchasePrice3 { get; set; }
        public decimal? PurchasePrice4 { get; set; }
        public decimal? SalePrice1 { get; set; }
        public decimal? SalePrice2 { get; set; }
        public decimal? SalePrice3 { get; set; }
        public decimal? SalePrice4 { get; set; }
        /// <summary>
        /// NotMapped keeps both lists out of the view mapping, so they stay null after a query
        /// until unit and document data is loaded and assigned separately.
        /// </summary>
        [NotMapped] public List<StockUnitDto>? StockUnitDtos { get; set; }
        [NotMapped] public List<DocumentsDto>? DocumentsDto { get; set; }
    }
}
