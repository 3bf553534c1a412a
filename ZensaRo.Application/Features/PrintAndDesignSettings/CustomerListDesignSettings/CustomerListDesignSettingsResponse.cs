/*
 * Result of the design-list query: the design DTOs, left null until the handler fills it.
 */
using ZensaRo.Application.Models.PrintAndDesignSettings.Dtos;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerListDesignSettings
{
    public class CustomerListDesignSettingsResponse
    {
        public List<DesignListDto>? Data { get; set; }
    }
}
