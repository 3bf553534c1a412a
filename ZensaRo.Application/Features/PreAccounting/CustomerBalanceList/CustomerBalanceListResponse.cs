/*
 * Holds one page of customer balance rows plus paging totals; every row field is nullable, so a
 * missing debit, credit or balance reaches clients as null rather than zero.
 */
namespace ZensaRo.Application.Features.PreAccounting.CustomerBalanceList;

public class CustomerBalanceListResponse
{
    public List<CustomerBalanceListItemDto> Data { get; set; } = new();
    public int TotalPages { get; set; }
    public int TotalCount { get; set; }
    public int PageNumber { get; set; }
    public int PageSize { get; set; }
}

public class CustomerBalanceListItemDto
{
    public int? CustomerId { get; set; }
    public string? CustomerName { get; set; }
    public string? CustomerCode { get; set; }
    public decimal? Debit { get; set; }
    public decimal? Credit { get; set; }
    public decimal? Balance { get; set; }
}
