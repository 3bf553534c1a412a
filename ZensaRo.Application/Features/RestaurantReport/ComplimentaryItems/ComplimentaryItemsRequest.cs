/*
 * Input for the complimentary items report. The dates default to empty strings, which fail both
 * validation and parsing; the optional times narrow the range.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.ComplimentaryItems
{
    public class ComplimentaryItemsRequest : IRequest<Response<ComplimentaryItemsResponse>>
    {
        public string StartDate { get; set; } = string.Empty;

        public string EndDate { get; set; } = string.Empty;

        public string? StartTime { get; set; }

        public string? EndTime { get; set; }
    }
}
