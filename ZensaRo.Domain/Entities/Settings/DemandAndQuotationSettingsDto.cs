/*
 * Holds the same eleven options twice, once with a Demand_ prefix and once with a Quotation_
 * prefix, so the two document kinds are configured independently. Only the cumulate and price-lock
 * switches are booleans. Everything else, including the VAT rate, decimal counts and last-price
 * option, is stored as text.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class DemandAndQuotationSettingsDto
    {
        public string? Demand_MoveToNextRow { get; set; }
        public bool? Demand_CumulateStocks { get; set; }
        public bool? Demand_DisablePriceChange { get; set; }
        public string? Demand_VatRate { get; set; }
        public string? Demand_Vat { get; set; }
        public string? Demand_Decimal { get; set; }
        public string? Demand_DecimalPrice { get; set; }
        public string? Demand_TotalDecimal { get; set; }
        public string? Demand_DefaultCustomer { get; set; }
        public string? Demand_ListFont { get; set; }
        public string? Demand_LastPriceVatIncluded { get; set; }

        /// <summary>
        /// Mirrors the Demand_ block property for property, so an option added to one side needs
        /// its match here.
        /// </summary>
        public string? Quotation_MoveToNextRow { get; set; }
        public bool? Quotation_CumulateStocks { get; set; }
        public bool? Quotation_DisablePriceChange { get; set; }
        public string? Quotation_VatRate { get; set; }
        public string? Quotation_Vat { get; set; }
        public string? Quotation_Decimal { get; set; }
        public string? Quotation_DecimalPrice { get; set; }
        public string? Quotation_TotalDecimal { get; set; }
        public string? Quotation_DefaultCustomer { get; set; }
        public string? Quotation_ListFont { get; set; }
        public string? Quotation_LastPriceVatIncluded { get; set; }
    }
}
