/*
 * One page of the top debtors list with its paging totals.
 */
using ZensaRo.Application.Features.Customer.TopCreditorsList;

namespace ZensaRo.Application.Features.Customer.TopDebtorsList;

public class TopDebtorsListResponse
{
    public List<CustomerBalanceListItemDto> Data { get; set; } = new();
    public int TotalPages { get; set; }
    public int TotalCount { get; set; }
    public int PageNumber { get; set; }
    public int PageSize { get; set; }
}
