using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.PreAccounting.CustomerTransactionDetail
{
    /// <summary>
    /// A paged request for customer transaction details, answered through MediatR with a wrapped
    /// response. Dates and times arrive as separate nullable strings, and the search text and
    /// CariIds filter may also be null.
    /// </summary>
    public class CustomerTransactionDetailRequest : IRequest<Response<CustomerTransactionDetailResponse>>
    {
        public int Page { get; set; }
        public int PageSize { get; set; }

        public string? Search { get; set; }

        public string? StartDate { get; set; }
        public string? EndDate { get; set; }
        public string? StartTime { get; set; }
        public string? EndTime { get; set; }

        public List<int>? CariIds { get; set; }
    }
}
