/*
 * Holds aging limits as nullable values, so null means unset rather than zero or false.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class AgingSettingsDto
    {
        public decimal? CustomerAgingUpperLimitAmount { get; set; }
        public int? CustomerAgingCloseSaleMaxDueDays { get; set; }
        public bool? CloseSaleAccordingToCustomerAging { get; set; }
    }
}
