/*
 * Holds the first mapped invoice header, with its lines, on success.
 */
using ZensaRo.Application.Models.Invoice.Dtos;

namespace ZensaRo.Application.Features.Invoice.GetInvoiceInformation;

public class GetInvoiceInformationResponse
{
    
    public InvoiceInformationDto? Data { get; set; }
}
