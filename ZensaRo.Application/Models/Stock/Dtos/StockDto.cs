/*
 * Carries a full stock card between the service layer and its callers. It covers identity, tax
 * rates, discount slots, limit and negative-balance switches, serial options, descriptions,
 * service pricing, recipe and menu details, and audit fields. All of these are nullable except
 * StockID. It holds no logic. Three prices and a list of attached documents sit outside any
 * database mapping, so they travel with a save or load without a column of their own.
 */
using ZensaRo.Application.Models.General.Dtos;
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Application.Models.Stock.Dtos;

public class StockDto
{
    /// <summary>
    /// StockID is a non-nullable int, so a card sent without an ID carries 0 rather than null.
    /// </summary>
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
    public decimal? OIV { get; set; }
    public decimal? OTV { get; set; }
    public decimal? OTVPrice { get; set; }
    public int? WithholdingNumerator { get; set; }
    public int? WithholdingDenominator { get; set; }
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
    /// <summary>
    /// The limit and negative-balance switches are separate bool? values, each true, false or null.
    /// This type does not tie a Stop flag to its matching Warning flag.
    /// </summary>
    public bool? LimitWarning { get; set; }
    public bool? StopProcessOutsideLimit { get; set; }
    public bool? NegativeBalanceWarning { get; set; }
    public bool? StopProcessOnNegativeBalance { get; set; }
    public bool? LockStock { get; set; }
    public int? WarehouseID { get; set; }
    /// <summary>
    /// SerialPrefix and the entry and exit serial switches are independent. A prefix may be set
    /// while both switches are false or null.
    /// </summary>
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
    /// An opaque byte array whose layout is not defined here. Null and an empty array are different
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

    //EXS TABLOLARINA KAYIT YAPARKEN KULLANILABİLECEK ALANLAR
    [NotMapped]
    public decimal? PurchasePrice1 { get; set; }

    /// <summary>
    /// [NotMapped] makes EF Core leave these prices out of any model built from this class, so they
    /// have no column and are carried only in memory.
    /// </summary>
    [NotMapped]
    public decimal? SalesPrice1 { get; set; }

    [NotMapped]
    public decimal? SalesPrice2 { get; set; }

    /// <summary>
    /// The document list is also [NotMapped]. It is null unless the producer sets it, so readers
    /// must allow for null as well as an empty list.
    /// </summary>
    [NotMapped]
    public List<DocumentsDto>? DocumentsDto { get; set; }
}
