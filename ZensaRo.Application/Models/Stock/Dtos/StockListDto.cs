/*
 * Carries one row of a stock list view. It combines the card's settings with display values
 * supplied alongside them: group codes and names, brand and model names, production place name and
 * image, the current Balance, and four purchase and four sale prices. It holds no logic. Every
 * property is either nullable or a string, so an absent value reads as null. The attached document
 * list sits outside any database mapping.
 */
using ZensaRo.Application.Models.General.Dtos;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class StockListDto
    {

        /// <summary>
        /// Order is a string, so any sort on it is textual: "10" sorts before "9".
        /// </summary>
        public string Order { get; set; }
        public int? StockID { get; set; }
        public bool? Status { get; set; }
        public DateTime? RecordDate { get; set; }
        public string StockCode { get; set; }
        public string StockName { get; set; }
        public string Barcode { get; set; }
        public string MeasurementUnit { get; set; }
        public decimal? Balance { get; set; }
        /// <summary>
        /// Raw image bytes. Null means no image was supplied.
        /// </summary>
        public byte[]? DomesticProductionImage { get; set; }
        public string? ProductionPlaceName { get; set; }
        /// <summary>
        /// Each GroupCodeN text has a matching GroupNameN here and a GroupCodeNID further down. The
        /// three are carried side by side, and this type does not keep them in step.
        /// </summary>
        public string GroupCode1 { get; set; }
        public string GroupName1 { get; set; }
        public string GroupCode2 { get; set; }
        public string GroupName2 { get; set; }
        public string GroupCode3 { get; set; }
        public string GroupName3 { get; set; }
        public string GroupCode4 { get; set; }
        public string GroupName4 { get; set; }
        public string GroupCode5 { get; set; }
        public string GroupName5 { get; set; }
        public string GroupCode6 { get; set; }
        public string GroupName6 { get; set; }
        public int? GroupCode1ID { get; set; }
        public int? GroupCode2ID { get; set; }
        public int? GroupCode3ID { get; set; }
        public int? GroupCode4ID { get; set; }
        public int? GroupCode5ID { get; set; }
        public int? GroupCode6ID { get; set; }
        public string Description1 { get; set; }
        public string Description2 { get; set; }
        public string Description3 { get; set; }
        public string Description4 { get; set; }
        public int? BrandID { get; set; }
        public int? ModelID { get; set; }
        public int? ColorID { get; set; }
        /// <summary>
        /// Several values that also appear on StockDto are named differently here, such as
        /// VATPurchase, SCT, SCTPrice, MaturityDay, the StopOperation flags and Deleted. Copying
        /// between the two by matching property names will not carry them across.
        /// </summary>
        public decimal? VATPurchase { get; set; }
        public decimal? VATSale { get; set; }
        public decimal? OIV { get; set; }
        public decimal? SCT { get; set; }
        public decimal? SCTPrice { get; set; }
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
        public int? MaturityDay { get; set; }
        public decimal? MinimumStock { get; set; }
        public decimal? MaximumStock { get; set; }
        public bool? LimitWarning { get; set; }
        public bool? StopOperationOutsideLimit { get; set; }
        public bool? NegativeBalanceWarning { get; set; }
        public bool? StopOperationInNegativeBalance { get; set; }
        public bool? LockStock { get; set; }
        public string CreatedBy { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public bool? Deleted { get; set; }
        public string DeletedBy { get; set; }
        public DateTime? DeletedDate { get; set; }
        public string SerialPrefix { get; set; }
        public bool? UseSerialOnEntry { get; set; }
        public bool? UseSerialOnExit { get; set; }
        public string ManufacturerCode { get; set; }
        public string StockInfo { get; set; }
        public bool? Service { get; set; }
        public bool? ScaleProduct { get; set; }
        public bool? DomesticProduction { get; set; }
        public string Brand { get; set; }
        public string Model { get; set; }
        /// <summary>
        /// All four purchase and four sale price slots are real properties here. StockDto has only
        /// PurchasePrice1, SalesPrice1 and SalesPrice2, and it spells the sale ones SalesPrice
        /// rather than SalePrice.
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
        /// [NotMapped] keeps the document list out of any EF Core model built from this class. It
        /// is null unless the producer sets it.
        /// </summary>
        [NotMapped]
        public List<DocumentsDto>? DocumentsDto { get; set; }
    }
}
