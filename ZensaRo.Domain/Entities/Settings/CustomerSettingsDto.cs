/*
 * Groups customer-card options: nullable switches for code assignment, quick guide, risk overrun
 * and note display, plus decimal counts and guide position kept as text that callers must parse.
 */
using ZensaRo.Domain.Entities.Settings;

namespace ZensaRo.Domain.Entities.Settings
{
    public class CustomerSettingsDto
    {
        public bool? AutoAssignCustomerCode { get; set; }
        public bool? UseQuickGuideInCustomer { get; set; }
        public bool? AllowCustomerRiskExceed { get; set; }
        public string DecimalCount { get; set; }
        public string DecimalCountForPrice { get; set; }
        public bool? ShowNoteOnCustomerSelection { get; set; }
        public string CustomerGuidePosition { get; set; }
    }
}
