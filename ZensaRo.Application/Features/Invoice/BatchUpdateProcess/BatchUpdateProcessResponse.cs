/*
 * Wraps one InvoiceInformationDto as the result payload of a batch update process.
 */
using ZensaRo.Application.Models.Invoice.Dtos;

namespace ZensaRo.Application.Features.Invoice.BatchUpdateProcess;

public class BatchUpdateProcessResponse
{
    public InvoiceInformationDto Data { get; set; }
}
