/*
 * Asks for users to pick in reports; ActiveOnly defaults to true, so only active users return
 * unless it is set false.
 */
namespace ZensaRo.Application.Features.QuickSalesReport.UserListForReport;

public class UserListForReportRequest : IRequest<Response<UserListForReportResponse>>
{
    public bool ActiveOnly { get; set; } = true;
}
