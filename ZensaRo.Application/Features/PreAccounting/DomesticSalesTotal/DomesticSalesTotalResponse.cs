/*
 * Domestic sales result: Total sums the row amounts, and Data lists one row per matching record.
 */
using System;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.PreAccounting.DomesticSalesTotal;

public class DomesticSalesTotalResponse
{
    public decimal Total { get; set; }

    public List<DayEndItemDto> Data { get; set; } = new();
}

/// <summary>
/// Row shape shared by the sales and dispatch reports.
/// </summary>
public class DayEndItemDto
{
    public string? CaseName { get; set; }
    public string? MovementType { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string? DocumentNo { get; set; }
    public string? Description { get; set; }
    public decimal? Amount { get; set; }
}
