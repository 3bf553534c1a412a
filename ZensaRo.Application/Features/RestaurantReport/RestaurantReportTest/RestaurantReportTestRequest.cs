/*
 * Defines a parameterless test request. Its handler returns a successful Response wrapping a new
 * RestaurantReportTestResponse and does no database or other work.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.RestaurantReportTest
{
    public class RestaurantReportTestRequest : IRequest<Response<RestaurantReportTestResponse>>;

    public class RestaurantReportTestRequestHandler : IRequestHandler<RestaurantReportTestRequest, Response<RestaurantReportTestResponse>>
    {
        public Task<Response<RestaurantReportTestResponse>> Handle(RestaurantReportTestRequest request, CancellationToken cancellationToken)
        {
            // The task is already complete when returned, so the cancellation token is never
            // checked.
            return Task.FromResult(Response<RestaurantReportTestResponse>.SuccessResult(new RestaurantReportTestResponse()));
        }
    }
}
