/*
 * Holds the number-and-title pairs returned by the counter lookup.
 */
using ZensaRo.Application.Models.Invoice.Dtos;

namespace ZensaRo.Application.Features.Invoice.GetDocumentNoCounter;

public class GetDocumentNoCounterResponse
{
    public List<CounterDataDto> Data { get; set; }
}
