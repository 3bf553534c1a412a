/*
 * Holds the returns report result: Data starts as an empty list, and every field of each row can
 * be null.
 */
namespace ZensaRo.Application.Features.QuickSalesReport.Returns;

public class ReturnsResponse
{
    public List<ReturnsItemDto> Data { get; set; } = new();
}

public class ReturnsItemDto
{
    public int? InvoiceId { get; set; }
    public string? InvoiceNo { get; set; }
    public DateTime? InvoiceDate { get; set; }
    public decimal? Total { get; set; }
    public string? SalesRepresentativeName { get; set; }
    public string? PaymentStatus { get; set; }
}
