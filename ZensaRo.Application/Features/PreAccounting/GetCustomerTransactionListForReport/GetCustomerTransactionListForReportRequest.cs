/*
 * Cari hareket listesi: the latest customer transactions by date, ten by default. The page is read
 * through the customer transaction detail report with no filters.
 */
using ZensaRo.Application.Features.PreAccounting.CustomerTransactionDetail;

namespace ZensaRo.Application.Features.PreAccounting.GetCustomerTransactionListForReport;

public class GetCustomerTransactionListForReportRequest : IRequest<Response<CustomerTransactionDetailResponse>>
{
    public int PageNumber { get; set; } = 1;
    public int PageSize { get; set; } = 10;
}

public class GetCustomerTransactionListForReportRequestHandler(ISender sender)
    : IRequestHandler<GetCustomerTransactionListForReportRequest, Response<CustomerTransactionDetailResponse>>
{
    public Task<Response<CustomerTransactionDetailResponse>> Handle(GetCustomerTransactionListForReportRequest request, CancellationToken cancellationToken)
        => sender.Send(new CustomerTransactionDetailRequest { Page = request.PageNumber, PageSize = request.PageSize }, cancellationToken);
}
