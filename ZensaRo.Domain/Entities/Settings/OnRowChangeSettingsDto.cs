/*
 * The same four document kinds as the next-row settings, but here the outgoing order is named
 * SentOrder.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class OnRowChangeSettingsDto
    {
        public string? ReceivedOrder { get; set; }
        public string? SentOrder { get; set; }
        public string? PurchaseDispatch { get; set; }
        public string? SalesDispatch { get; set; }
    }
}
