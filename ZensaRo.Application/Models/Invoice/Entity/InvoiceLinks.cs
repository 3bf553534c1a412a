/*
 * Three nullable strings naming a related document's type, kind and number.
 */
namespace ZensaRo.Application.Models.Invoice.Entity
{
    public class InvoiceLinks
    {
        public string? ConnectionType { get; set; }
        public string? ConnectionKind { get; set; }
        public string? ConnectionNumber { get; set; }
    }
}
