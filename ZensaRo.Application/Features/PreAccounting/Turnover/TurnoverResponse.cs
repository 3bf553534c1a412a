/*
 * Holds turnover rows in a list that starts empty. InvoiceDate carries each invoice's date
 * combined with its time, and the amounts come unchanged from the invoice columns.
 */
namespace ZensaRo.Application.Features.PreAccounting.Turnover;

public class TurnoverResponse
{
    public List<TurnoverItemDto> Data { get; set; } = new();
}

public class TurnoverItemDto
{
    public int? CustomerId { get; set; }
    public string? CustomerName { get; set; }
    public string? CustomerCode { get; set; }
    public DateTime? InvoiceDate { get; set; }
    public string? InvoiceNo { get; set; }
    public string? InvoiceType { get; set; }
    public decimal? Total { get; set; }
    public decimal? TotalDiscount { get; set; }
    public decimal? CalculatedVat { get; set; }
    public decimal? GrandTotal { get; set; }
}
