/*
 * Carries the mapped cancellation lines back to the caller in Data.
 */
using ZensaRo.Application.Models.Invoice.Dtos;

namespace ZensaRo.Application.Features.Invoice.InstallmentInvoiceCancelGetPen;

public class GetInstallmentInvoiceCancelLinesResponse
{
    public List<InstallmentInvoiceCancelLinesDto> Data { get; set; }
}
