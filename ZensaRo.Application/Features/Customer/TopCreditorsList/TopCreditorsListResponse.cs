/*
 * Result shape for a paged top-creditors list: balance rows plus paging totals.
 */
namespace ZensaRo.Application.Features.Customer.TopCreditorsList;

public class TopCreditorsListResponse
{
    /// <summary>
    /// Initialized to an empty list, so Data is not null unless a caller assigns null.
    /// </summary>
    public List<CustomerBalanceListItemDto> Data { get; set; } = new();
    public int TotalPages { get; set; }
    public int TotalCount { get; set; }
    public int PageNumber { get; set; }
    public int PageSize { get; set; }
}

/// <summary>
/// One customer's debit, credit and balance figures; every field is nullable.
/// </summary>
public class CustomerBalanceListItemDto
{
    public int? CustomerId { get; set; }
    public string? CustomerName { get; set; }
    public string? CustomerCode { get; set; }
    public decimal? Debit { get; set; }
    public decimal? Credit { get; set; }
    public decimal? Balance { get; set; }
}
