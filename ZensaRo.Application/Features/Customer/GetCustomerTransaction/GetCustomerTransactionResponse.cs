/*
 * Page of customer transactions with recomputed balances, plus the total row count and the page
 * number and size that were used.
 */
namespace ZensaRo.Application.Features.Customer.GetCustomerTransaction;

public class GetCustomerTransactionResponse
{
    public List<Models.Customer.Dtos.vw_CustomerTransactions> Data { get; set; }
    public int TotalPages { get; set; }
    public int TotalCount { get; set; }
    public int PageNumber { get; set; }
    public int PageSize { get; set; }
}
