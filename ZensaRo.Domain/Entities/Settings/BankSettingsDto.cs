/*
 * Holds a single DefaultBank string, which is null when unset.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class BankSettingsDto
    {
        public string DefaultBank { get; set; }
    }
}
