/*
 * Wraps the layout DTOs returned for the running-balance statement; on success the handler always
 * sets Data to a list.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListExtreDesignSettings
{
    public class CustomerTransactionListExtreDesignSettingsResponse
    {
        public System.Collections.Generic.List<ZensaRo.Application.Models.PrintAndDesignSettings.Dtos.DesignListDto> Data
        {
            get;
            set;
        }
    }
}
