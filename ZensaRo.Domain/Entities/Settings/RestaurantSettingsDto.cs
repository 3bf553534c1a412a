/*
 * Table text font as a string and an optional return-after-kitchen-print switch.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class RestaurantSettingsDto
    {
        public string TableTextFont { get; set; }
        public bool? ReturnToTableAfterKitchenPrint { get; set; }
    }
}
