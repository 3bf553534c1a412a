/*
 * Paged, searchable request for the customers with the highest balance (debit minus credit), and
 * its page of customer balance rows.
 */
using ZensaRo.Application.Features.PreAccounting.CustomerBalanceList;

namespace ZensaRo.Application.Features.PreAccounting.TopDebtorsList;

public class TopDebtorsListRequest : IRequest<Response<TopDebtorsListResponse>>
{
    public int Page { get; set; }
    public int PageSize { get; set; }
    public string? Search { get; set; }
}

public class TopDebtorsListResponse
{
    public List<CustomerBalanceListItemDto> Data { get; set; } = new();
    public int TotalPages { get; set; }
    public int TotalCount { get; set; }
    public int PageNumber { get; set; }
    public int PageSize { get; set; }
}

public class TopDebtorsListRequestValidator : AbstractValidator<TopDebtorsListRequest>
{
    public TopDebtorsListRequestValidator()
    {
        RuleFor(x => x.Page).GreaterThanOrEqualTo(0);
        RuleFor(x => x.PageSize).GreaterThan(0).LessThanOrEqualTo(1000);
    }
}
