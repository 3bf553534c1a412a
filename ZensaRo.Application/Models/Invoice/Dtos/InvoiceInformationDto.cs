/*
 * Two data shapes for invoicing. InvoiceInformationDto carries one invoice header as flat
 * properties: identity, dates, posting flags, currency, stored totals, six-slot discounts,
 * customer and delivery-customer text, e-invoice, payment, dispatch, carrier and internet-sale
 * fields, plus a list of lines kept off any column mapping. PriceCalculationResults carries one
 * computed price result as non-nullable numbers. Neither class computes anything, and no property
 * is derived from another. The NotMapped attribute imported here is used only on invoiceLines.
 */
using System.ComponentModel.DataAnnotations.Schema; //NotMapped attribute

namespace ZensaRo.Application.Models.Invoice.Dtos;

public class InvoiceInformationDto
{
    /// <summary>
    /// Every scalar on the header is nullable, so null means "not supplied" and must be told apart
    /// from 0 or false; a null Total is not a total of 0.
    /// </summary>
    public int? InvoiceId { get; set; }
    public int? BranchId { get; set; }
    public string? InvoiceKind { get; set; }
    public string? InvoiceType { get; set; }
    public string? InvoiceNumber { get; set; }
    /// <summary>
    /// Date and time are split into DateTime? and TimeSpan?, so a full timestamp needs both, and
    /// the class does not keep them in step.
    /// </summary>
    public DateTime? InvoiceDate { get; set; }
    public TimeSpan? InvoiceTime { get; set; }
    /// <summary>
    /// DueDay and DueDate are stored independently, so setting DueDay to 30 does not move DueDate.
    /// </summary>
    public int? DueDay { get; set; }
    public DateTime? DueDate { get; set; }
    public string? AK { get; set; }
    /// <summary>
    /// Each group code comes as an id and a text pair, and nothing here checks that the text
    /// matches the id.
    /// </summary>
    public int? GroupCode1Id { get; set; }
    public string? GroupCode1 { get; set; }
    public int? GroupCode2Id { get; set; }
    public string? GroupCode2 { get; set; }
    public bool? IsPosted { get; set; }
    public bool? IsInvoiced { get; set; }
    public bool? IsCancelled { get; set; }
    public bool? PostToCustomerTransaction { get; set; }
    public bool? PostToStockTransaction { get; set; }
    /// <summary>
    /// DiscountAmount and DiscountRate sit side by side with no rule linking them, so a rate of 10
    /// does not set an amount.
    /// </summary>
    public decimal? DiscountAmount { get; set; }
    public decimal? DiscountRate { get; set; }
    public bool? IsCurrency { get; set; }
    public int? DefaultCurrencyId { get; set; }
    public string? CurrencyCode { get; set; }
    public decimal? DefaultCurrencyRate { get; set; }
    /// <summary>
    /// Total through GrandTotal are plain stored figures with no sum checked here, so GrandTotal is
    /// not guaranteed to equal SubTotal less TotalDiscount plus PayableVat.
    /// </summary>
    public decimal? Total { get; set; }
    public decimal? SubTotal { get; set; }
    public decimal? LineDiscount { get; set; }
    public decimal? CalculatedVat { get; set; }
    public decimal? SubDiscount { get; set; }
    public decimal? WithholdingAmount { get; set; }
    public decimal? TotalDiscount { get; set; }
    public decimal? PayableVat { get; set; }
    public decimal? GrandTotal { get; set; }
    public int? SalesmanId { get; set; }
    public string? SalesmanCode { get; set; }
    /// <summary>
    /// The customer's name, address, tax and contact text are held on the header beside CustomerId,
    /// and the class does not look them up from the id.
    /// </summary>
    public int? CustomerId { get; set; }
    public string? CustomerCode { get; set; }
    public string? CustomerName { get; set; }
    public string? CustomerAddress { get; set; }
    public string? CustomerTaxOffice { get; set; }
    public string? CustomerTaxNumber { get; set; }
    public string? CustomerPhone { get; set; }
    public string? CustomerMobile { get; set; }
    public string? CustomerCity { get; set; }
    public string? CustomerDistrict { get; set; }
    public string? CustomerCountry { get; set; }
    /// <summary>
    /// The delivery customer fields are a second, separate set, and they may differ from the
    /// customer fields above or be left null.
    /// </summary>
    public int? DeliveryCustomerId { get; set; }
    public string? DeliveryCustomerCode { get; set; }
    public string? DeliveryCustomerName { get; set; }
    public string? DeliveryCustomerAddress { get; set; }
    public string? DeliveryCustomerDistrict { get; set; }
    public string? DeliveryCustomerCity { get; set; }
    public string? DeliveryCustomerCountry { get; set; }
    public string? DeliveryCustomerPhone { get; set; }
    public string? DeliveryCustomerMobile { get; set; }
    public string? Description1 { get; set; }
    public string? Description2 { get; set; }
    public string? Description3 { get; set; }
    public string? Description4 { get; set; }
    public string? Description5 { get; set; }
    public string? Description6 { get; set; }
    public DateTime? CreatedDate { get; set; }
    public string? CreatedBy { get; set; }
    public DateTime? ModifiedDate { get; set; }
    public string? ModifiedBy { get; set; }
    /// <summary>
    /// IsDeleted is int? while the other flags are bool?, so it is compared to numbers, not to true
    /// or false.
    /// </summary>
    public int? IsDeleted { get; set; }
    public DateTime? DeletedDate { get; set; }
    public string? DeletedBy { get; set; }
    public string? RelatedDocumentNo { get; set; }
    public bool? PostToCustomerCurrencyTransaction { get; set; }
    public decimal? ExtraDeductions { get; set; }
    public decimal? ExciseTaxAmount { get; set; }
    public decimal? Rounding { get; set; }
    public decimal? GeneralUnitPrice { get; set; }
    public string? PriceTransfer { get; set; }
    public decimal? PriceRate { get; set; }
    public bool? IncreasePriceRate { get; set; }
    /// <summary>
    /// The six discount rates and six amounts are numbered slots that line up by number with
    /// DiscountAmount1 to DiscountAmount6 in PriceCalculationResults.
    /// </summary>
    public decimal? DiscountRate1 { get; set; }
    public decimal? DiscountRate2 { get; set; }
    public decimal? DiscountRate3 { get; set; }
    public decimal? DiscountRate4 { get; set; }
    public decimal? DiscountRate5 { get; set; }
    public decimal? DiscountRate6 { get; set; }
    public decimal? DiscountAmount1 { get; set; }
    public decimal? DiscountAmount2 { get; set; }
    public decimal? DiscountAmount3 { get; set; }
    public decimal? DiscountAmount4 { get; set; }
    public decimal? DiscountAmount5 { get; set; }
    public decimal? DiscountAmount6 { get; set; }
    public decimal? SpecialDiscount { get; set; }
    public decimal? SpecialDiscountAmount { get; set; }
    public bool? OrderStatus { get; set; }
    public string? ETTN { get; set; }
    public string? GibDocumentType { get; set; }
    public string? GibDocumentKind { get; set; }
    public string? GibDocumentNo { get; set; }
    public string? GibMailbox { get; set; }
    public string? GibSendType { get; set; }
    public string? SpendingUnitTaxNo { get; set; }
    public bool? GibSendStatus { get; set; }
    public bool? SendPaymentInfo { get; set; }
    public DateTime? PaymentDate { get; set; }
    public string? PaymentType { get; set; }
    public string? PaymentCode { get; set; }
    public string? PaymentChannel { get; set; }
    public string? PaymentAccountNo { get; set; }
    public string? Address { get; set; }
    public string? VehiclePlateNo { get; set; }
    public string? TrailerPlate { get; set; }
    public string? ExtraDocumentId { get; set; }
    public DateTime? ExtraDocumentDate { get; set; }
    public string? City { get; set; }
    public string? District { get; set; }
    public string? PostalCode { get; set; }
    public DateTime? DispatchDate { get; set; }
    public TimeSpan? DispatchTime { get; set; }
    public string? OrderNumber { get; set; }
    public DateTime? OrderDate { get; set; }
    public string? DriverName { get; set; }
    public string? DriverSurname { get; set; }
    public string? DriverTcNo { get; set; }
    public string? CarrierTitle { get; set; }
    public string? CarrierTaxNo { get; set; }

    /// <summary>
    /// TotalAmount is a separate property from Total and GrandTotal, and none of the three is set
    /// from another.
    /// </summary>
    public decimal? TotalAmount { get; set; }

    public bool? IsEInvoice { get; set; }
    public bool? SendCurrencyEInvoice { get; set; }
    public string? InternetSaleWebAddress { get; set; }
    public DateTime? InternetSalePaymentDate { get; set; }
    public string? InternetSalePaymentType { get; set; }
    public string? InternetSalePaymentTool { get; set; }
    public DateTime? InternetSaleDispatchDate { get; set; }
    public string? InternetSaleCarrierTitle { get; set; }
    public string? InternetSaleCarrierTaxNo { get; set; }

    /// <summary>
    /// NotMapped keeps the line list out of any attribute-driven column mapping. The initialiser
    /// gives a new header an empty list, not null, so lines can be added straight away.
    /// </summary>
    [NotMapped]
    public List<InstallmentInvoiceCancelLinesDto> invoiceLines { get; set; } = new List<InstallmentInvoiceCancelLinesDto>(); // invoicelines listesi oluşturduk.
}

/// <summary>
/// Unlike the header, every number here is non-nullable and starts at 0, so an unset amount reads
/// as 0; only the withholding ratio parts can be null.
/// </summary>
public class PriceCalculationResults
{
    // Hesaplanan Fiyat Alanları
    public decimal UnitPriceExclVAT { get; set; }
    public decimal UnitPriceInclVAT { get; set; }
    public decimal UnitPriceInclExciseTax { get; set; }
    public decimal UnitPriceInclSpecialTax { get; set; }

    public decimal AmountExclVAT { get; set; }
    public decimal AmountInclVAT { get; set; }
    public decimal AmountInclOtv { get; set; }
    public decimal AmountInclOiv { get; set; }
    public decimal VATAmount { get; set; }
    public decimal OtvAmount { get; set; }
    public decimal OivAmount { get; set; }

    // Withholding and Seller VAT
    public decimal WithholdingVAT { get; set; }
    public decimal SellerVAT { get; set; }

    // Indirim Alanları
    public decimal DiscountAmount1 { get; set; }
    public decimal DiscountAmount2 { get; set; }
    public decimal DiscountAmount3 { get; set; }
    public decimal DiscountAmount4 { get; set; }
    public decimal DiscountAmount5 { get; set; }
    public decimal DiscountAmount6 { get; set; }
    public decimal TotalDiscountAmount { get; set; }
    public decimal GeneralDiscountRate { get; set; }
    public decimal GeneralDiscountAmount { get; set; }
    public decimal DiscountAmount { get; set; }
    public decimal DiscountedAmount { get; set; }
    /// <summary>
    /// DiscountedAmountInclVAT and DiscountedAmountIncludingVat are two distinct properties, as are
    /// DiscountedUnitPriceExcludingVat and UnitPriceExclVATAfterDiscount, and nothing here keeps
    /// either pair equal.
    /// </summary>
    public decimal DiscountedAmountInclVAT { get; set; }
    public decimal DiscountedAmountIncludingVat { get; set; }
    public decimal DiscountedUnitPriceExcludingVat { get; set; }
    public decimal UnitPriceExclVATAfterDiscount { get; set; }

    public bool IsForeignCurrency { get; set; }
    // Döviz Alanları
    public decimal CurrencyUnitPrice { get; set; }
    public decimal CurrencyAmount { get; set; }

    // Net ve Diğer Alanlar
    public decimal NetAmount { get; set; }
    public decimal AdditionalDeduction { get; set; }
    public decimal Subdiscount { get; set; }
    /// <summary>
    /// A fresh result reads as TL at rate 1M rather than 0, so an amount multiplied by the unset
    /// rate stays as it is, for example 100 × 1 = 100.
    /// </summary>
    public string CurrencyUnit { get; set; } = "TL";
    public decimal ExchangeRate { get; set; } = 1M;

    /// <summary>
    /// Both parts are int?, so a consumer forming the ratio must handle null and a denominator of
    /// 0, since integer division by 0 throws; 5 over 10 gives 0.5 only after converting to decimal,
    /// because 5 / 10 in int is 0.
    /// </summary>
    public int? WithholdingNumerator { get; set; }
    public int? WithholdingDenominator { get; set; }
}
