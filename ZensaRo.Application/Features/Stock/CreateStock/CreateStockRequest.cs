/*
 * Describes the body of a stock-card creation request sent through MediatR, whose handler answers
 * with Response<CreateStockResponse>. It carries the card's identity, tax rates and codes,
 * purchase and sales discounts, and stock limits with their warning switches. It also holds six
 * group ids, serial settings, product details, and lists of units, prices and suppliers. The
 * SwaggerSchema attributes only shape the generated API document: the first argument is the
 * description shown there, and Nullable sets the schema flag. A false flag on a nullable property
 * therefore does not reject nulls when binding. No rules or defaults are set here, so fields the
 * client leaves out stay null.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using MediatR;
using System.ComponentModel.DataAnnotations.Schema;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Stock.CreateStock
{
    public class CreateStockRequest : IRequest<Response<CreateStockResponse>>
    {
        [SwaggerSchema("StokID", Nullable = true)]
        public int? StockID { get; set; }

        /// <summary>
        /// Status and RecordDate are nullable value types, so a client that omits them leaves them
        /// null even though the schema marks them non-null.
        /// </summary>
        [SwaggerSchema("Durumu", Nullable = false)]
        public bool? Status { get; set; }

        [SwaggerSchema("KayitTarihi", Nullable = false)]
        public DateTime? RecordDate { get; set; }

        /// <summary>
        /// These strings have no initializer or length rule here, so an omitted StockCode,
        /// StockName or Barcode arrives as null.
        /// </summary>
        [SwaggerSchema("StokKod", Nullable = false)]
        public string StockCode { get; set; }

        [SwaggerSchema("StokIsim", Nullable = false)]
        public string StockName { get; set; }

        [SwaggerSchema("Barkod", Nullable = false)]
        public string Barcode { get; set; }

        /// <summary>
        /// UnitOfMeasurement is free text, separate from GlobalUnitCode and UnitOfMeasurementName
        /// further down; nothing in this type keeps the three consistent.
        /// </summary>
        [SwaggerSchema("OlcuBirimi", Nullable = false)]
        public string UnitOfMeasurement { get; set; }

        [SwaggerSchema("DepoKodu", Nullable = true)]
        public int? WarehouseCode { get; set; }

        /// <summary>
        /// The tax fields are plain decimals with no range check, so whatever rate the client sends
        /// is carried through unchanged.
        /// </summary>
        [SwaggerSchema("KdvAlis", Nullable = false)]
        public decimal? PurchaseVAT { get; set; }

        [SwaggerSchema("KdvSatis", Nullable = false)]
        public decimal? SalesVAT { get; set; }

        [SwaggerSchema("Otv", Nullable = false)]
        public decimal? OTV { get; set; }

        [SwaggerSchema("OtvFiyat", Nullable = false)]
        public decimal? OTVPrice { get; set; }

        [SwaggerSchema("Oiv", Nullable = false)]
        public decimal? OIV { get; set; }

        /// <summary>
        /// WithholdingShare and WithholdingDenominator are kept as two separate values; this type
        /// neither combines them nor rejects a zero denominator.
        /// </summary>
        [SwaggerSchema("TevkifatPay", Nullable = false)]
        public decimal? WithholdingShare { get; set; }

        [SwaggerSchema("TevkifatPayda", Nullable = false)]
        public decimal? WithholdingDenominator { get; set; }

        [SwaggerSchema("UreticiKodu", Nullable = false)]
        public string ManufacturerCode { get; set; }

        /// <summary>
        /// The six group ids are independent optional slots, so any subset of them may be set.
        /// </summary>
        [SwaggerSchema("GrupKodu1ID", Nullable = true)]
        public int? GroupCode1ID { get; set; }

        [SwaggerSchema("GrupKodu2ID", Nullable = true)]
        public int? GroupCode2ID { get; set; }

        [SwaggerSchema("GrupKodu3ID", Nullable = true)]
        public int? GroupCode3ID { get; set; }

        [SwaggerSchema("GrupKodu4ID", Nullable = true)]
        public int? GroupCode4ID { get; set; }

        [SwaggerSchema("GrupKodu5ID", Nullable = true)]
        public int? GroupCode5ID { get; set; }

        [SwaggerSchema("GrupKodu6ID", Nullable = true)]
        public int? GroupCode6ID { get; set; }

        [SwaggerSchema("Aciklama1", Nullable = true)]
        public string Description1 { get; set; }

        [SwaggerSchema("Aciklama2", Nullable = true)]
        public string Description2 { get; set; }

        [SwaggerSchema("Aciklama3", Nullable = true)]
        public string Description3 { get; set; }

        [SwaggerSchema("Aciklama4", Nullable = true)]
        public string Description4 { get; set; }

        /// <summary>
        /// Manufacturer, brand, model, color, size and quality are carried as ids only; this type
        /// does not look any of them up.
        /// </summary>
        [SwaggerSchema("UreticiFirmaID", Nullable = true)]
        public int? ManufacturerID { get; set; }

        [SwaggerSchema("MarkaID", Nullable = true)]
        public int? BrandID { get; set; }

        [SwaggerSchema("ModelID", Nullable = true)]
        public int? ModelID { get; set; }

        [SwaggerSchema("RenkID", Nullable = true)]
        public int? ColorID { get; set; }

        [SwaggerSchema("BedenID", Nullable = true)]
        public int? SizeID { get; set; }

        [SwaggerSchema("KaliteID", Nullable = true)]
        public int? QualityID { get; set; }

        /// <summary>
        /// CreatedBy is set by the client like any other field in this body.
        /// </summary>
        [SwaggerSchema("KayitYapanKullanici", Nullable = false)]
        public string CreatedBy { get; set; }

        /// <summary>
        /// There are four purchase and four sales discount slots, each a separate value; nothing
        /// here says how they combine.
        /// </summary>
        [SwaggerSchema("IskontoAlis1", Nullable = false)]
        public decimal? DiscountPurchase1 { get; set; }

        [SwaggerSchema("IskontoAlis2", Nullable = false)]
        public decimal? DiscountPurchase2 { get; set; }

        [SwaggerSchema("IskontoAlis3", Nullable = false)]
        public decimal? DiscountPurchase3 { get; set; }

        [SwaggerSchema("IskontoAlis4", Nullable = false)]
        public decimal? DiscountPurchase4 { get; set; }

        [SwaggerSchema("IskontoSatis1", Nullable = false)]
        public decimal? DiscountSales1 { get; set; }

        [SwaggerSchema("IskontoSatis2", Nullable = false)]
        public decimal? DiscountSales2 { get; set; }

        [SwaggerSchema("IskontoSatis3", Nullable = false)]
        public decimal? DiscountSales3 { get; set; }

        [SwaggerSchema("IskontoSatis4", Nullable = false)]
        public decimal? DiscountSales4 { get; set; }

        [SwaggerSchema("VadeGunu", Nullable = false)]
        public int? MaturityDay { get; set; }

        /// <summary>
        /// MinimumStock and MaximumStock are not compared, so a minimum above the maximum is
        /// accepted by this type. The flags below pair a warning switch with a stop switch, once
        /// for the limits and once for negative balance.
        /// </summary>
        [SwaggerSchema("MinimumStok", Nullable = false)]
        public decimal? MinimumStock { get; set; }

        [SwaggerSchema("MaxsimumStok", Nullable = false)]
        public decimal? MaximumStock { get; set; }

        [SwaggerSchema("LimitUyarisi", Nullable = false)]
        public bool? LimitWarning { get; set; }

        [SwaggerSchema("LimitDisindaIslemiDurdur", Nullable = false)]
        public bool? StopTransactionOutsideLimit { get; set; }

        [SwaggerSchema("EksiBakiyeUyarisi", Nullable = false)]
        public bool? NegativeBalanceWarning { get; set; }

        [SwaggerSchema("EksiBakiyedeIslemiDurdur", Nullable = false)]
        public bool? StopTransactionAtNegativeBalance { get; set; }

        [SwaggerSchema("StokKilitle", Nullable = false)]
        public bool? LockStock { get; set; }

        /// <summary>
        /// Serial use is switched separately for entry and exit; SerialPrefix is optional text
        /// beside them.
        /// </summary>
        [SwaggerSchema("GiristeSeriKullan", Nullable = false)]
        public bool? UseSerialOnEntry { get; set; }

        [SwaggerSchema("CikistaSeriKullan", Nullable = false)]
        public bool? UseSerialOnExit { get; set; }

        [SwaggerSchema("SeriOnDeger", Nullable = true)]
        public string SerialPrefix { get; set; }

        [SwaggerSchema("AnaStokID", Nullable = true)]
        public int? MainStockID { get; set; }

        [SwaggerSchema("TeraziUrunu", Nullable = false)]
        public bool? IsScaleProduct { get; set; }

        [SwaggerSchema("VarsayilanDepo", Nullable = true)]
        public int? DefaultWarehouse { get; set; }

        [SwaggerSchema("MinFiyat", Nullable = false)]
        public decimal? MinimumPrice { get; set; }

        /// <summary>
        /// ModelDataTable is carried as a single string, and this type defines no format for it.
        /// </summary>
        [SwaggerSchema("ModelDataTable", Nullable = true)]
        public string ModelDataTable { get; set; }

        /// <summary>
        /// PriceType is a bool, so it holds only two choices plus null.
        /// </summary>
        [SwaggerSchema("FiyatTipi", Nullable = false)]
        public bool? PriceType { get; set; }

        [SwaggerSchema("BoyutGrupKodu", Nullable = false)]
        public string SizeGroupCode { get; set; }

        [SwaggerSchema("Boyut_Guid", Nullable = true)]
        public string SizeGuid { get; set; }

        [SwaggerSchema("Menu", Nullable = false)]
        public int? Menu { get; set; }

        /// <summary>
        /// CalorieValue and CookingTime are strings rather than numbers, so no unit or numeric form
        /// is enforced on them.
        /// </summary>
        [SwaggerSchema("KaloriDegeri", Nullable = true)]
        public string CalorieValue { get; set; }

        [SwaggerSchema("PisirilmeSuresi", Nullable = true)]
        public string CookingTime { get; set; }

        [SwaggerSchema("AlerjenUyarisi", Nullable = true)]
        public string AllergenWarning { get; set; }

        [SwaggerSchema("UretimYeriID", Nullable = true)]
        public int? ProductionPlaceID { get; set; }

        [SwaggerSchema("YerliUretim", Nullable = true)]
        public bool? IsDomestic { get; set; }

        [SwaggerSchema("GlobalOlcuBirimKodu", Nullable = false)]
        public string GlobalUnitCode { get; set; }

        /// <summary>
        /// The exemption, withholding and OIV codes are ints, while OTVCode is a string, so their
        /// schemas differ in type.
        /// </summary>
        [SwaggerSchema("IstisnaKodu", Nullable = true)]
        public int? ExemptionCode { get; set; }

        [SwaggerSchema("IstisnaAciklama", Nullable = false)]
        public string ExemptionDescription { get; set; }

        [SwaggerSchema("TevkifatKodu", Nullable = true)]
        public int? WithholdingCode { get; set; }

        [SwaggerSchema("OTVKodu", Nullable = false)]
        public string OTVCode { get; set; }

        [SwaggerSchema("OIVKodu", Nullable = true)]
        public int? OIVCode { get; set; }

        [SwaggerSchema("PlasiyerOrani", Nullable = true)]
        public int? SalesRepRate { get; set; }

        [SwaggerSchema("GTIPNo", Nullable = true)]
        public string GTIPCode { get; set; }

        [SwaggerSchema("OzgulKutle", Nullable = false)]
        public decimal? SpecificGravity { get; set; }

        /// <summary>
        /// From here on, each property carries NotMapped, the data annotation that tells mapping
        /// tools which honor it to leave the property out of a table mapping.
        /// </summary>
        [SwaggerSchema("BarkodTipi", Nullable = false)]
        [NotMapped]
        public string? BarcodeType { get; set; }

        [SwaggerSchema("ModelKartiBarkoduOtomatikVer", Nullable = false)]
        [NotMapped]
        public bool? AutomaticallyProvideModelCardBarcode { get; set; }

        [SwaggerSchema("OlcuBirimiAdi", Nullable = false)]
        [NotMapped]
        public string UnitOfMeasurementName { get; set; }

        /// <summary>
        /// The property shares its name with its element type StUnitInfo, which C# resolves by
        /// context. With no initializer, the list is null rather than empty when the client leaves
        /// it out.
        /// </summary>
        [SwaggerSchema("StokBirimler", Nullable = false)]
        [NotMapped]
        public List<StUnitInfo> StUnitInfo { get; set; }

        /// <summary>
        /// Purchase and sales prices use the same StPriceInfo element type and differ only in which
        /// list holds them.
        /// </summary>
        [SwaggerSchema("StokAlisFiyatBilgileri", Nullable = false)]
        [NotMapped]
        public List<StPriceInfo> StPurchasePriceInfo { get; set; }

        [SwaggerSchema("StokSatisFiyatBilgileri", Nullable = false)]
        [NotMapped]
        public List<StPriceInfo> StSalesPriceInfo { get; set; }

        /// <summary>
        /// As with the other lists, a missing StSupplierInfo stays null, so code that reads it must
        /// handle null as well as an empty list.
        /// </summary>
        [SwaggerSchema("StokTedarikciBilgisi", Nullable = false)]
        [NotMapped]
        public List<StSupplierInfo> StSupplierInfo { get; set; }
    }
}
