/*
 * Carries one ageing row for a customer: a receipt with its dates, Day count, amounts and types,
 * next to the customer's code, name, phone, tax and location details. CustomerId is the member it
 * shares with the other two lock-operation shapes.
 */
namespace ZensaRo.Application.Models.Invoice.Dtos;

public class CustomerAgingInvoiceLockOperationData1Dto
{
    public DateTime? Date { get; set; }

    public string? ReceiptNo { get; set; }

    public string? Description { get; set; }

    public DateTime? DueDate { get; set; }

    /// <summary>
    /// Day is an int and is never derived from Date or DueDate here, so it can disagree with them.
    /// </summary>
    public int? Day { get; set; }

    public decimal? Amount { get; set; }

    public decimal? InterestAmount { get; set; }

    public string? TransactionType { get; set; }

    public string? Type { get; set; }

    public string? CustomerCode { get; set; }

    public string? CustomerName { get; set; }

    public string? Phone1 { get; set; }

    public string? TaxOffice { get; set; }

    public string? TaxNumber { get; set; }

    public string? District { get; set; }

    public string? City { get; set; }

    public int? CustomerId { get; set; }
}
