/*
 * Success payload holding one line DTO per row the lines procedure returned.
 */
using ZensaRo.Application.Models.Invoice.Dtos;

namespace ZensaRo.Application.Features.Invoice.GetInvoiceLineWithInvoiceID;

public class GetInvoiceLineWithInvoiceIDResponse
{
    public List<InstallmentInvoiceCancelLinesDto> Data { get; set; }
}
