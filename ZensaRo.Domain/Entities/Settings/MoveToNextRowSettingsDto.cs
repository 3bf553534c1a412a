/*
 * One text setting per order and dispatch kind, with GivenOrder naming the outgoing order.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class MoveToNextRowSettingsDto
    {
        public string? ReceivedOrder { get; set; }
        public string? GivenOrder { get; set; }
        public string? PurchaseDispatch { get; set; }
        public string? SalesDispatch { get; set; }
    }
}
