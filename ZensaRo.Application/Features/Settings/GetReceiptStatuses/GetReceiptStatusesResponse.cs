/*
 * Wraps the list of service receipt status DTOs returned to the caller.
 */
using ZensaRo.Domain.Entities.Settings;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.Settings.GetReceiptStatuses;

public class GetReceiptStatusesResponse
{
    public List<ServiceReceiptDto> Data { get; set; }
}
