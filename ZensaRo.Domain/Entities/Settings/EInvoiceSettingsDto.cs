/*
 * Nullable switches for e-invoice, e-dispatch and e-order use and for editing sent documents. Null
 * stays distinct from false.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class EInvoiceSettingsDto
    {
        public bool? UseEInvoice { get; set; }
        public bool? UseInteractive { get; set; }
        public bool? UseEDispatch { get; set; }
        public bool? UseEOrderSlip { get; set; }
        public bool? AllowEditSentDocument { get; set; }
    }
}
