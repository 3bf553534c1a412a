/*
 * Describes one exported transaction row: every numeric and date field is nullable, and the string
 * fields have no default, so any of them can be null.
 */
using System;

namespace ZensaRo.Application.Features.Customer.GetCustomerTransactionListForExcel;

public class CustomerTransactionExcelItemDto
{
    public int? TransactionId { get; set; }
    public int? CustomerId { get; set; }
    public DateTime? Date { get; set; }
    public string ReceiptNumber { get; set; }
    public string CustomerName { get; set; }
    public string CustomerCode { get; set; }
    public string Description { get; set; }
    public decimal? Debit { get; set; }
    public decimal? Credit { get; set; }
    /// <summary>
    /// Balance is stored as given; nothing here derives it from Debit and Credit.
    /// </summary>
    public decimal? Balance { get; set; }
    public string DebitCredit { get; set; }
    public string TransactionType { get; set; }
}
