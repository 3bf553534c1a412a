/*
 * Carries rows for an Excel export of account transactions, with a total count that is set
 * separately from the list.
 */
namespace ZensaRo.Application.Features.Customer.GetCustomerTransactionListForExcel;

public class GetCustomerTransactionListForExcelResponse
{
    public int TotalCount { get; set; }
    public List<CustomerTransactionExcelItemDto> CustomerTransactionDto { get; set; } = new List<CustomerTransactionExcelItemDto>();
}
