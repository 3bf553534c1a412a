/*
 * Wraps the list of appointment receipt DTOs returned to the caller.
 */
using ZensaRo.Domain.Entities.Settings;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.Settings.GetAppointmentReceipt;
public class GetAppointmentReceiptResponse
{
    public List<AppointmentReceiptDto> Data { get; set; }
}
