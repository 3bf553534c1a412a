/*
 * Parameterless MediatR request for the list of service receipt statuses.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.Settings.GetReceiptStatuses;

public class GetReceiptStatusesRequest : IRequest<Response<GetReceiptStatusesResponse>>
{
}
