/*
 * Input for pricing one document line, sent to the API and described in Swagger. It carries a unit
 * price, tax rates, a withholding fraction, six discount rates and amounts, currency and quantity.
 * Each SwaggerSchema description holds the Turkish term that matches the field names in the other
 * invoice models, for example TevkifatPay for WithholdingNumerator. Unset numbers default to 0,
 * apart from the explicit defaults at the end.
 */
using ZensaRo.Application.Enums;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices.JavaScript;
using Swashbuckle.AspNetCore.Annotations;


namespace ZensaRo.Application.Models.Invoice.Entity;

public class ItemPriceCalculations
{
    /// <summary>
    /// fatIslem is the only member marked Required, and its description lists the operation names
    /// offered to clients.
    /// </summary>
    [SwaggerSchema("fatIslem ( SatisFaturasi, AlisFaturasi, SatisIrsaliyesi, AlisIrsaliyesi, AlinanSiparis, VerilenSiparis, Fatura, Irsaliye, Siparis, Talep, Teklif, TalepTeklifListesi, AmbarGiris, AmbarCikis, AmbarGirisCikis, DepoTransferi, Masraf ) ", Nullable = false)]
    [Required]
    public InvoiceOperation fatIslem { get; set; }
    [SwaggerSchema("BirimFiyat", Nullable = false)]
    public decimal UnitPrice { get; set; }
    [SwaggerSchema("OtvOrani", Nullable = true)]
    public decimal OtvRate { get; set; }
    [SwaggerSchema("OivOrani", Nullable = true)]
    public decimal OivRate { get; set; }
    /// <summary>
    /// Withholding arrives as two nullable ints forming a fraction. The class enforces no range, so
    /// a zero or null denominator is accepted as given.
    /// </summary>
    [SwaggerSchema("TevkifatPay", Nullable = true)]
    public int? WithholdingNumerator { get; set; }
    [SwaggerSchema("TevkifatPayda", Nullable = true)]
    public int? WithholdingDenominator { get; set; }
    /// <summary>
    /// Rate and amount slots pair by number: DiscountRate1 with DiscountAmount1, and so on up to 6.
    /// </summary>
    [SwaggerSchema("IskontoOrani1", Nullable = true)]
    public decimal DiscountRate1 { get; set; }
    [SwaggerSchema("IskontoOrani2", Nullable = true)]
    public decimal DiscountRate2 { get; set; }
    [SwaggerSchema("IskontoOrani3", Nullable = true)]
    public decimal DiscountRate3 { get; set; }
    [SwaggerSchema("IskontoOrani4", Nullable = true)]
    public decimal DiscountRate4 { get; set; }
    [SwaggerSchema("IskontoOrani5", Nullable = true)]
    public decimal DiscountRate5 { get; set; }
    [SwaggerSchema("IskontoOrani6", Nullable = true)]
    public decimal DiscountRate6 { get; set; }
    [SwaggerSchema("IskontoTutari1", Nullable = true)]
    public decimal DiscountAmount1 { get; set; }
    [SwaggerSchema("IskontoTutari2", Nullable = true)]
    public decimal DiscountAmount2 { get; set; }
    [SwaggerSchema("IskontoTutari3", Nullable = true)]
    public decimal DiscountAmount3 { get; set; }
    [SwaggerSchema("IskontoTutari4", Nullable = true)]
    public decimal DiscountAmount4 { get; set; }
    [SwaggerSchema("IskontoTutari5", Nullable = true)]
    public decimal DiscountAmount5 { get; set; }
    [SwaggerSchema("IskontoTutari6", Nullable = true)]
    public decimal DiscountAmount6 { get; set; }
    /// <summary>
    /// IsForeignCurrency defaults to false, and AdditionalDeduction and Subdiscount default to 0.
    /// </summary>
    [SwaggerSchema("DovizliIslem", Nullable = false)]
    public bool IsForeignCurrency { get; set; }
    [SwaggerSchema("EkKesinti", Nullable = false)]
    public decimal AdditionalDeduction { get; set; }
    [SwaggerSchema("AltIskonto", Nullable = false)]
    public decimal Subdiscount { get; set; }
    /// <summary>
    /// For example, a request that sends only fatIslem and UnitPrice is read as quantity 1, VAT
    /// included at rate 20, exchange rate 1 and currency "TL". Sending any of these values replaces
    /// its default.
    /// </summary>
    [SwaggerSchema("Miktar", Nullable = false)]
    public decimal Quantity { get; set; } = 1;
    [SwaggerSchema("KdvDahil", Nullable = false)]
    public bool IsVatIncluded { get; set; } = true;
    [SwaggerSchema("KdvOrani", Nullable = false)]
    public decimal VatRate { get; set; } = 20;
    [SwaggerSchema("DovizKuru", Nullable = false)]
    public decimal ExchangeRate { get; set; } = 1;
    [SwaggerSchema("DovizBirimi", Nullable = false)]
    public string CurrencyUnit { get; set; } = "TL";

}
