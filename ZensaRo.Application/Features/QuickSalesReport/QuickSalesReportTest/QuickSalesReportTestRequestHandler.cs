/*
 * Answers the test report request at once with a fixed response named "Quick Sales", wrapped as a
 * success result; it reads no input and does no database work.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.QuickSalesReport.QuickSalesReportTest;

public class QuickSalesReportTestRequestHandler : IRequestHandler<QuickSalesReportTestRequest, Response<QuickSalesReportTestResponse>>
{
    public Task<Response<QuickSalesReportTestResponse>> Handle(QuickSalesReportTestRequest request, CancellationToken cancellationToken)
    {
        var response = new QuickSalesReportTestResponse
        {
            Name = "Quick Sales"
        };
        return Task.FromResult(Response<QuickSalesReportTestResponse>.SuccessResult(response));
    }
}
