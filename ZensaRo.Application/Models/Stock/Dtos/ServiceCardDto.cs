/*
 * Carries one service card between the service layer and its callers as a flat set of values:
 * identity, tax rates, four purchase and four sales discount slots, stock limits, serial-number
 * options, descriptions, service pricing and audit fields. It holds no logic. Every value is set
 * by whoever builds the object and is read back unchanged. The shape follows StockDto almost
 * property for property. It adds the GroupCode1–GroupCode5 texts and ServiceCurrencyUnit, which
 * StockDto has no property for, so those cannot be filled from a StockDto by matching names. Three
 * extra prices sit outside any database mapping.
 */
namespace ZensaRo.Application.Models.Stock.Dtos;

public class ServiceCardDto
{
    /// <summary>
    /// StockID is the only non-nullable property. When a caller leaves it out it reads 0 rather
    /// than null, so an unset ID and an ID of 0 look the same.
    /// </summary>
    public int StockID { get; set; }
    /// <summary>
    /// Flags such as Status are bool?, so each has three states: true, false, and null for not
    /// supplied.
    /// </summary>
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
    public decimal? OIV { get; set; }
    public decimal? OTV { get; set; }
    public decimal? OTVPrice { get; set; }
    /// <summary>
    /// The withholding ratio is kept as two separate integers. This type forms no fraction from
    /// them and puts no range on either.
    /// </summary>
    public int? WithholdingNumerator { get; set; }
    public int? WithholdingDenominator { get; set; }
    /// <summary>
    /// The four purchase and four sales discount slots are independent values. Nothing here orders
    /// or combines them.
    /// </summary>
    public decimal? PurchaseDiscount1 { get; set; }
    public decimal? PurchaseDiscount2 { get; set; }
    public decimal? PurchaseDiscount3 { get; set; }
    public decimal? PurchaseDiscount4 { get; set; }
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
    /// Raw bytes whose layout is not defined here. A null array and an empty array are different
    /// values.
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
    /// These text group codes sit beside the numeric GroupCodeNID values above. This type does not
    /// keep the two in step.
    /// </summary>
    public string? GroupCode1 { get; set; }
    public string? GroupCode2 { get; set; }
    public string? GroupCode3 { get; set; }
    public string? GroupCode4 { get; set; }
    public string? GroupCode5 { get; set; }
    public string? ServiceCurrencyUnit { get; set; }


    //EXS TABLOLARINA KAYIT YAPARKEN KULLANILABİLECEK ALANLAR
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public decimal? PurchasePrice1 { get; set; }

    /// <summary>
    /// [NotMapped] makes EF Core leave these price properties out of any model built from this
    /// class. They get no column and are carried only in memory between caller and service.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public decimal? SalesPrice1 { get; set; }

    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public decimal? SalesPrice2 { get; set; }
}
