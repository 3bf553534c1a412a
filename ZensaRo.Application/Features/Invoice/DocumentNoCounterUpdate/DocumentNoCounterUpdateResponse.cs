/*
 * Wraps the updated counter; on success the handler fills Data with exactly one CounterDto.
 */
using System.Collections.Generic;
using ZensaRo.Application.Models.Invoice.Dtos;

namespace ZensaRo.Application.Features.Invoice.DocumentNoCounterUpdate;
public class DocumentNoCounterUpdateResponse
{
    public List<CounterDto> Data { get; set; } = default!;
}
