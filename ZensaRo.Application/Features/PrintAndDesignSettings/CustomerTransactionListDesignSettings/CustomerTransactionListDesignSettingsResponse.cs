/*
 * Wraps the plain-list layout DTOs; on success the handler always fills Data with a list.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListDesignSettings
{
    public class CustomerTransactionListDesignSettingsResponse
    {
        public System.Collections.Generic.List<ZensaRo.Application.Models.PrintAndDesignSettings.Dtos.DesignListDto> Data
        {
            get;
            set;
        }
    }
}
