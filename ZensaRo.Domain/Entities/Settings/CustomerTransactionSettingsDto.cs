/*
 * Customer transaction options. Only the opening-correction flag is a plain bool, so it defaults
 * to false, while the text settings default to null.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class CustomerTransactionSettingsDto
    {
        public bool AllowCorrectionInOpeningTransaction { get; set; }
        public string? DefaultTransactionType { get; set; }
        public string? DecimalCount { get; set; }
        public string? DecimalCountForPrice { get; set; }
        public string? BAValue { get; set; }
    }
}
