/*
 * Dispatch report result: Total sums the row amounts, and Data reuses the sales report's
 * DayEndItemDto.
 */
using ZensaRo.Application.Features.PreAccounting.DomesticSalesTotal;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.PreAccounting.DomesticDispatchTotal;

public class DomesticDispatchTotalResponse
{
    public decimal Total { get; set; }

    public List<DayEndItemDto> Data { get; set; } = new();
}
