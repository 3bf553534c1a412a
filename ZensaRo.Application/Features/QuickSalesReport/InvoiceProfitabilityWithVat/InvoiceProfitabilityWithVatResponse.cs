/*
 * Fatura kârlılık raporu (KDV'li): one row per sales invoice, summed from its line-item detail,
 * which is read through MediatR with the same range.
 */
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Application.Features.QuickSalesReport.InvoiceProfitabilityWithVatDetail;

namespace ZensaRo.Application.Features.QuickSalesReport.InvoiceProfitabilityWithVat;

/// <summary>
/// Data has one row per InvoiceId, in the order each invoice first appears in the detail lines.
/// Those lines are ordered by invoice date and then FaturaID.
/// </summary>
public class InvoiceProfitabilityWithVatResponse
{
    public List<InvoiceProfitabilityItemDto> Data { get; set; } = new();
}

/// <summary>
/// Carries the invoice header fields of a detail line without the stock fields. The four amounts
/// are sums or results over all lines of the invoice.
/// </summary>
public class InvoiceProfitabilityItemDto
{
    public int? InvoiceId { get; set; }
    public string? DocumentNo { get; set; }
    public DateTime? InvoiceDate { get; set; }
    public int? CustomerId { get; set; }
    public string? CustomerName { get; set; }
    public decimal PurchaseAmount { get; set; }
    public decimal SalesAmount { get; set; }
    public decimal Profit { get; set; }
    public decimal ProfitPercent { get; set; }
}

public class InvoiceProfitabilityWithVatRequestValidator : DateTimeRangeValidator<InvoiceProfitabilityWithVatRequest> { }

/// <summary>
/// Has no database access; every value comes from the line-detail handler through ISender.
/// </summary>
public class InvoiceProfitabilityWithVatRequestHandler(ISender sender)
    : IRequestHandler<InvoiceProfitabilityWithVatRequest, Response<InvoiceProfitabilityWithVatResponse>>
{
    public async Task<Response<InvoiceProfitabilityWithVatResponse>> Handle(InvoiceProfitabilityWithVatRequest request, CancellationToken cancellationToken)
    {
        // The range is passed on unchanged, so the detail handler does the parsing. The invoice
        // rows and their detail always cover the same range.
        var detail = await sender.Send(new InvoiceProfitabilityWithVatDetailRequest
        {
            StartDate = request.StartDate, EndDate = request.EndDate, StartTime = request.StartTime, EndTime = request.EndTime
        }, cancellationToken);
        // A detail failure is returned with its errors, or with an empty list when those are null.
        if (!detail.Success) return Response<InvoiceProfitabilityWithVatResponse>.Fail(detail.Errors ?? new());
        var data = detail.Data.Data.GroupBy(l => l.InvoiceId).Select(g =>
        {
            var (purchase, sales) = (g.Sum(l => l.PurchaseAmount), g.Sum(l => l.SalesAmount));
            var (profit, percent) = InvoiceProfitabilityLineDto.Calculate(purchase, sales);
            // Header fields are taken from the first line. Every line in the group is joined to
            // the same Fatura row, so they carry the same header values.
            var first = g.First();
            return new InvoiceProfitabilityItemDto
            {
                InvoiceId = g.Key, DocumentNo = first.DocumentNo, InvoiceDate = first.InvoiceDate, CustomerId = first.CustomerId, CustomerName = first.CustomerName,
                PurchaseAmount = purchase, SalesAmount = sales, Profit = profit, ProfitPercent = percent
            };
        }).ToList();
        return Response<InvoiceProfitabilityWithVatResponse>.SuccessResult(new InvoiceProfitabilityWithVatResponse { Data = data });
    }
}
