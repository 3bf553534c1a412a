/*
 * Keeps a separate list of currency rows for each document kind. Every list starts empty through
 * its initializer, so callers can add to or enumerate any of them without a null check, unless one
 * is explicitly set to null.
 */
using System.Collections.Generic;

namespace ZensaRo.Domain.Entities.Settings
{
    public class DefaultCurrencyRatesDto
    {
        public List<CurrencyDto> PurchaseInvoices { get; set; } = new();
        public List<CurrencyDto> SalesInvoices { get; set; } = new();
        public List<CurrencyDto> PurchaseDispatches { get; set; } = new();
        public List<CurrencyDto> SalesDispatches { get; set; } = new();
        public List<CurrencyDto> ReceivedOrders { get; set; } = new();
        public List<CurrencyDto> GivenOrders { get; set; } = new();
        public List<CurrencyDto> Demands { get; set; } = new();
        public List<CurrencyDto> Quotations { get; set; } = new();
    }
}
