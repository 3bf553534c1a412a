/*
 * Parameterless MediatR request for the appointment receipt entries.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.Settings.GetAppointmentReceipt;

public class GetAppointmentReceiptRequest : IRequest<Response<GetAppointmentReceiptResponse>>
{
}
