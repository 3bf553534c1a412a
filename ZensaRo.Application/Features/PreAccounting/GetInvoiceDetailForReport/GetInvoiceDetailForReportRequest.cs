/*
 * Fatura detay (ID ile): the invoice header and lines of one FaturaID, read through the invoice
 * information request so the answer has the same shape as /api/Invoice/GetInvoiceInformation.
 */
using ZensaRo.Application.Features.Invoice.GetInvoiceInformation;

namespace ZensaRo.Application.Features.PreAccounting.GetInvoiceDetailForReport;

public class GetInvoiceDetailForReportRequest : IRequest<Response<GetInvoiceInformationResponse>>
{
    [Required]
    public int FaturaID { get; set; }
}

public class GetInvoiceDetailForReportRequestHandler(ISender sender)
    : IRequestHandler<GetInvoiceDetailForReportRequest, Response<GetInvoiceInformationResponse>>
{
    public Task<Response<GetInvoiceInformationResponse>> Handle(GetInvoiceDetailForReportRequest request, CancellationToken cancellationToken)
        => sender.Send(new GetInvoiceInformationRequest { InvoiceID = request.FaturaID.ToString() }, cancellationToken);
}
