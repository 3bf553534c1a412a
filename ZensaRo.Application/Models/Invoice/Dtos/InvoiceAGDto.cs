/*
 * Holds one invoice summary row as nullable properties with no logic: identity and type strings,
 * dates, posting flags, stored totals, buyer and delivery-party details, notes, audit fields,
 * currency, tax and e-document fields. No figure is computed here, so totals and their parts agree
 * only as far as the producer makes them agree, and null means not supplied rather than zero or
 * false.
 */
namespace ZensaRo.Application.Models.Invoice.Dtos;

public class InvoiceAGDto
{
    public int? InvoiceId { get; set; }

    public int? BranchId { get; set; }

    public string? InvoiceType { get; set; }

    public string? InvoiceKind { get; set; }

    public string? DocumentStatus { get; set; }

    public string? RealInvoiceType { get; set; }

    public string? InvoiceNumber { get; set; }

    /// <summary>
    /// InvoiceDate and InvoiceTime are kept apart. Adding them with the lifted + operator gives
    /// null when either one is null.
    /// </summary>
    public DateTime? InvoiceDate { get; set; }

    public TimeSpan? InvoiceTime { get; set; }

    /// <summary>
    /// MaturityDay and MaturityDate are both stored, and neither is derived from the other or from
    /// InvoiceDate.
    /// </summary>
    public int? MaturityDay { get; set; }

    public DateTime? MaturityDate { get; set; }

    public string? DebitCredit { get; set; }

    public string? GroupCode { get; set; }

    public string? GroupName { get; set; }

    public string? GroupCode2 { get; set; }

    public string? GroupName2 { get; set; }

    /// <summary>
    /// These posting and status flags are independent. Null is distinct from false, so test them
    /// with == true.
    /// </summary>
    public bool? IsPosted { get; set; }

    public bool? IsInvoiced { get; set; }

    public bool? IsCancelled { get; set; }

    public bool? PostToCustomerTransaction { get; set; }

    public bool? PostToStockTransaction { get; set; }

    /// <summary>
    /// These amounts up to GrandTotal are stored, not summed here. A change to one leaves the
    /// others unchanged.
    /// </summary>
    public decimal? DiscountAmount { get; set; }

    public decimal? DiscountRate { get; set; }

    public decimal? Total { get; set; }

    public decimal? SubTotal { get; set; }

    public decimal? LineDiscount { get; set; }

    public decimal? CalculatedVat { get; set; }

    public decimal? AdditionalDiscount { get; set; }

    public decimal? WithholdingAmount { get; set; }
    
    public decimal? TotalDiscount { get; set; }

    public decimal? PayableVat { get; set; }

    public decimal? GrandTotal { get; set; }

    /// <summary>
    /// The buyer block and the DeliveryCustomer block below are separate sets. Nothing here copies
    /// one into the other or requires DeliveryCustomerId to be set.
    /// </summary>
    public int? CustomerId { get; set; }

    public string? CustomerCode { get; set; }

    public string? CustomerName { get; set; }

    public string? CustomerAddress { get; set; }

    public string? CustomerTaxOffice { get; set; }

    public string? CustomerTaxNumber { get; set; }

    public string? CustomerPhone { get; set; }

    public string? CustomerMobilePhone { get; set; }

    public string? CustomerDistrict { get; set; }

    public string? CustomerCity { get; set; }

    public string? CustomerCountry { get; set; }

    public string? CustomerRegion { get; set; }

    public int? DeliveryCustomerId { get; set; }

    public string? DeliveryCustomerCode { get; set; }

    public string? DeliveryCustomerName { get; set; }

    public string? DeliveryCustomerAddress { get; set; }

    public string? DeliveryCustomerDistrict { get; set; }

    public string? DeliveryCustomerCity { get; set; }

    public string? DeliveryCustomerCountry { get; set; }

    public string? DeliveryCustomerPhone { get; set; }

    public string? DeliveryCustomerMobilePhone { get; set; }

    public string? Note1 { get; set; }

    public string? Note2 { get; set; }
    
    public string? Note3 { get; set; }

    public string? Note4 { get; set; }

    public string? Note5 { get; set; }

    public string? Note6 { get; set; }

    public DateTime? CreatedDate { get; set; }

    public string? CreatedBy { get; set; }

    public DateTime? ModifiedDate { get; set; }

    public string? ModifiedBy { get; set; }

    public decimal? CurrencyAmount { get; set; }

    public string? CurrencyCode { get; set; }

    public decimal? AdditionalDeductions { get; set; }

    /// <summary>
    /// DefaultCurrencyId, IsForeignCurrency and DefaultCurrencyRate are set independently, so a
    /// rate may be present while IsForeignCurrency is false or null.
    /// </summary>
    public int? DefaultCurrencyId { get; set; }

    public bool? IsForeignCurrency { get; set; }

    public decimal? DefaultCurrencyRate { get; set; }

    public decimal? SpecialConsumptionTaxAmount { get; set; }

    public int? SalesRepresentativeId { get; set; }

    public string? SalesRepresentativeCode { get; set; }

    public string? SalesRepresentativeName { get; set; }

    public bool? PostToCustomerCurrencyTransaction { get; set; }

    public string? GibDocument { get; set; }

    public string? GibDocumentNumber { get; set; }

    public string? GibDocumentType { get; set; }

    public string? GibDocumentKind { get; set; }

    public string? Ettn { get; set; }

    /// <summary>
    /// Vat1 to Vat20 are five fixed members. Any further one needs a new property here and in
    /// whatever fills this class.
    /// </summary>
    public decimal? Vat1 { get; set; }

    public decimal? Vat8 { get; set; }
    
    public decimal? Vat10 { get; set; }

    public decimal? Vat18 { get; set; }

    public decimal? Vat20 { get; set; }

    public string? OrderStatus { get; set; }

    public bool? IsElectronicDocument { get; set; }

    public bool? IsIncomingWaybill { get; set; }

    public string? ConvertedDocumentType { get; set; }

    public string? ConvertedDocumentNumber { get; set; }

    public string? ConvertedDocumentKind { get; set; }

    /// <summary>
    /// ConvertedDocumentId is a string, while InvoiceId is an int, so comparing them needs a
    /// conversion.
    /// </summary>
    public string? ConvertedDocumentId { get; set; }
}
