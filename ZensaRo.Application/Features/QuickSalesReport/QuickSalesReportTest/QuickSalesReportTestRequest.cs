/*
 * Parameterless MediatR request for the test report, answered with a wrapped
 * QuickSalesReportTestResponse.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.QuickSalesReport.QuickSalesReportTest;

public class QuickSalesReportTestRequest : IRequest<Response<QuickSalesReportTestResponse>>
{
}
