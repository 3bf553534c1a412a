/*
 * Carries one invoice line: ordering numbers, stock identity, quantities and units, prices in
 * local and foreign currency, Vat, Otv and Oiv figures, six discount rates with six discount
 * amounts, withholding and exemption codes, export delivery details, stock-limit flags and an
 * optional list of serials. It holds data only. The Swashbuckle attribute affects just the
 * generated Swagger schema of the serial list, not runtime behaviour. Most fields are nullable;
 * the two withholding integers are the exception.
 */
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class InvoiceItemDto // FaturaKalemleri
    {
        /// <summary>
        /// MyOrder and RealOrder are two separate order numbers, and nothing here keeps them in
        /// step.
        /// </summary>
        public int? MyOrder { get; set; }
        
        public int? RealOrder { get; set; }
        
        public int? StockTransactionId { get; set; } // StokHareketleriID

        public int? StockId { get; set; } // StokID

        public string? StockCode { get; set; } // StokKod

        public string? StockName { get; set; } // StokIsim

        public string? Barcode { get; set; } // Barkod

        public DateTime? TransactionDate { get; set; } // IslemTarihi

        public string? DocumentNumber { get; set; } // BelgeNo

        public string? DocumentType { get; set; } // BelgeTipi

        public int? WarehouseId { get; set; } // DepoID

        public int? SalesRepresentative { get; set; } // Plasiyer

        /// <summary>
        /// DebitCredit maps to GC, the same column GetStockTransactionDto calls InOut. Any mapping
        /// between the two DTOs must pair these two properties.
        /// </summary>
        public string? DebitCredit { get; set; } // GC

        public decimal? Quantity { get; set; } // Miktar

        public string? Unit { get; set; } // Birim

        public decimal? BaseQuantity { get; set; } // TemelMiktar

        public string? BaseUnit { get; set; } // TemelBirim

        public decimal? Price { get; set; } // Fiyat

        public decimal? Amount { get; set; } // Tutar

        public decimal? CurrencyPrice { get; set; } // DovizFiyat

        public int? CurrencyId { get; set; } // DovizID

        public string? CurrencyCode { get; set; } // DovizKodu

        public decimal? CurrencyAmount { get; set; } // DovizTutar

        public string? Description { get; set; } // Aciklama

        public DateTime? CreatedDate { get; set; } // KayitTarihi

        public string? CreatedBy { get; set; } // KayitYapanKullanici

        public DateTime? UpdatedDate { get; set; } // DuzenlemeTarihi

        public string? UpdatedBy { get; set; } // DuzenlemeYapanKullanici

        public bool? IsDeleted { get; set; } // Silindi

        public string? DeletedBy { get; set; } // SilenKullanici

        public DateTime? DeletedDate { get; set; } // SilinenTarih

        public decimal? ExchangeRate { get; set; } // DovizKuru

        public decimal? Vat { get; set; } // KDV

        public string? VatIncluded { get; set; } // KdvDahil

        public decimal? VatUnitPrice { get; set; } // KdvliBirimFiyat

        public decimal? VatAmountWithTax { get; set; } // KdvliTutar

        public decimal? Otv { get; set; } // OTV

        public decimal? OtvTaxUnitPrice { get; set; } // OtvliBirimFiyat

        public decimal? OtvTaxAmount { get; set; } // OtvliTutar

        public decimal? OtvTaxValue { get; set; } // OtvTutari

        /// <summary>
        /// Discount1 to Discount6 pair by index with DiscountAmount1 to DiscountAmount6 below
        /// (Iskonto with IskontoTutar). Nothing here keeps each pair consistent.
        /// </summary>
        public decimal? Discount1 { get; set; } // Iskonto1

        public decimal? Discount2 { get; set; } // Iskonto2

        public decimal? Discount3 { get; set; } // Iskonto3

        public decimal? Discount4 { get; set; } // Iskonto4

        public decimal? Discount5 { get; set; } // Iskonto5

        public decimal? Discount6 { get; set; } // Iskonto6

        public decimal? DiscountAmount1 { get; set; } // IskontoTutar1

        public decimal? DiscountAmount2 { get; set; } // IskontoTutar2

        public decimal? DiscountAmount3 { get; set; } // IskontoTutar3

        public decimal? DiscountAmount4 { get; set; } // IskontoTutar4

        public decimal? DiscountAmount5 { get; set; } // IskontoTutar5

        public decimal? DiscountAmount6 { get; set; } // IskontoTutar6

        public decimal? DiscountedAmount { get; set; } // IndirimliTutar

        public decimal? DiscountValue { get; set; } // IndirimTutari

        /// <summary>
        /// VatDiscountedAmount maps to KdvsizIndirimliBirimFiyat, the same column
        /// vw_StokHareketListesi exposes under that name.
        /// </summary>
        public decimal? VatDiscountedAmount { get; set; } // KdvsizIndirimliBirimFiyat

        public int? Maturity { get; set; } // Vade

        /// <summary>
        /// WithholdingShare and WithholdingDenominator are non-nullable ints. When a request omits
        /// them they hold 0, so a missing value cannot be told apart from an explicit zero.
        /// </summary>
        public int WithholdingShare { get; set; } // TevkifatPay

        public int WithholdingDenominator { get; set; } // TevkifatPayda

        public string? Description1 { get; set; } // Aciklama1

        public string? Description2 { get; set; } // Aciklama2

        public string? Description3 { get; set; } // Aciklama3

        public string? Description4 { get; set; } // Aciklama4

        public string? Description5 { get; set; } // Aciklama5

        public string? Description6 { get; set; } // Aciklama6

        public decimal? VatValue { get; set; } // KdvTutari

        /// <summary>
        /// Serial is a single string carried separately from StockSeriesList at the end, so a line
        /// can hold serial data in either form.
        /// </summary>
        public string? Serial { get; set; } // SeriNo

        /// <summary>
        /// These four flags and the minimum and maximum stock below repeat stock-card settings with
        /// the same meaning as in vw_StoklarListesi, so they travel with the line.
        /// </summary>
        public bool? LimitWarning { get; set; } // LimitUyarisi

        public bool? NegativeBalanceWarning { get; set; } // EksiBakiyeUyarisi

        public bool? StopTransactionOutsideLimit { get; set; } // LimitDisindaIslemiDurdur

        public bool? StopTransactionNegativeBalance { get; set; } // EksiBakiyedeIslemiDurdur

        public decimal? OldQuantity { get; set; } // EskiMiktar

        public decimal? MinimumStock { get; set; } // MinimumStok

        public decimal? MaximumStock { get; set; } // MaksimumStok

        public bool? IsService { get; set; } // Hizmet

        public int? ConnectionId { get; set; } // BaglantilID

        public string? ConnectionDocumentNumber { get; set; } // BaglantiliBelgeNo

        public string? GuidId { get; set; } // Guid

        public decimal? NetUnitPrice { get; set; } // NetBirimFiyat

        public decimal? NetDiscountedUnitPrice { get; set; } // NetIndirimliBirimFiyat

        /// <summary>
        /// ExemptionCode and WithholdingCode are ints, while ExemptionCodeDto.Code is a string.
        /// Matching a line to an exemption entry therefore needs a conversion.
        /// </summary>
        public int? ExemptionCode { get; set; } // istisnaKodu

        public string? ExemptionDescription { get; set; } // istisnaKoduAciklama

        public int? WithholdingCode { get; set; } // tevkifatTipi

        public string? WithholdingDescription { get; set; } // tevkifatTipiAciklama

        /// <summary>
        /// OivCode and OtvCode are strings, like OIVKodu and OTVKodu in vw_StoklarListesi.
        /// </summary>
        public string? OivCode { get; set; } // oivKodu

        public string? OtvCode { get; set; } // otvKodu

        public decimal? Oiv { get; set; } // oiv

        /// <summary>
        /// The Oiv unit price, amount and value mirror the Otv trio above, but they have no column
        /// comments.
        /// </summary>
        public decimal? OivTaxUnitPrice { get; set; }

        public decimal? OivTaxAmount { get; set; }

        public decimal? OivTaxValue { get; set; }

        public string? OtvTaxDescription { get; set; }

        public string? OivTaxDescription { get; set; }

        public string? GtipNo { get; set; } // gtipNo

        /// <summary>
        /// The delivery, transport and package fields are free text apart from BoxQuantity and
        /// SpecificGravity. No format is enforced here.
        /// </summary>
        public string? DeliveryAddress { get; set; } // teslimatAdresi

        public string? DeliveryCountry { get; set; } // teslimatUlke

        public string? DeliveryCity { get; set; } // teslimatSehir

        public string? DeliveryCondition { get; set; } // teslimatSarti

        public string? TransportMethod { get; set; } // nakliyeSekli

        public string? PackageType { get; set; } // koliTipi

        public int? BoxQuantity { get; set; } // koliSayi

        public decimal? SpecificGravity { get; set; } // ozgulKutle
        
        public int? GroupCode1Id { get; set; }
        
        /// <summary>
        /// SwaggerSchema gives this property the description StokSeriListesi and marks it nullable
        /// in the generated docs; it takes effect only when Swashbuckle annotations are enabled.
        /// Unlike getStockSeriesDtos in GetStockTransactionDto, the list has no initializer, so it
        /// stays null when omitted.
        /// </summary>
        [SwaggerSchema(
            "StokSeriListesi",
            Nullable = true
        )] 
        public List<StockSeriesList>? StockSeriesList { get; set; }
    }
}
