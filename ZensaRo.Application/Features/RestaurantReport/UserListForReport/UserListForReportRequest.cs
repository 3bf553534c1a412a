/*
 * Asks for the report user list. ActiveOnly defaults to true, so a request that omits it returns
 * active users only.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.UserListForReport;

public class UserListForReportRequest : IRequest<Response<UserListForReportResponse>>
{
    public bool ActiveOnly { get; set; } = true;
}
