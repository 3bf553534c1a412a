/*
 * Holds two parallel blocks of ten options, Inbound and Outbound, so each direction of stock
 * movement is configured on its own. Switches are nullable booleans, and numeric options such as
 * the VAT rate and decimal counts are text.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class InventoryInboundOutboundSettingsDto
    {
        public bool? InboundAccumulate { get; set; }
        public bool? InboundDisablePriceChange { get; set; }
        public string? InboundVatRate { get; set; }
        public string? InboundVat { get; set; }
        public string? InboundDecimal { get; set; }
        public string? InboundDecimalPrice { get; set; }
        public string? InboundTotalDecimal { get; set; }
        public bool? InboundPostToStockMovement { get; set; }
        public string? InboundDefaultCustomer { get; set; }
        public string? InboundListFont { get; set; }

        /// <summary>
        /// Matches the Inbound block one to one, so an option added there needs its Outbound twin
        /// here.
        /// </summary>
        public bool? OutboundAccumulate { get; set; }
        public bool? OutboundDisablePriceChange { get; set; }
        public string? OutboundVatRate { get; set; }
        public string? OutboundVat { get; set; }
        public string? OutboundDecimal { get; set; }
        public string? OutboundDecimalPrice { get; set; }
        public string? OutboundTotalDecimal { get; set; }
        public bool? OutboundPostToStockMovement { get; set; }
        public string? OutboundDefaultCustomer { get; set; }
        public string? OutboundListFont { get; set; }
    }
}
