/*
 * Defines the result of the cash income report: Total carries the sum of every matched amount and
 * Data carries one item per matched movement, both filled by the handler.
 */
using System;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.RestaurantReport.CashIncomeList;

/// <summary>Cash income list (Total, Data[]).</summary>
public class CashIncomeListResponse
{
    /// <summary>
    /// The handler always sets this, and an empty match gives 0.
    /// </summary>
    public decimal? Total { get; set; }
    /// <summary>
    /// Starts as an empty list, so callers can iterate it without a null check.
    /// </summary>
    public List<CashIncomeListItemDto> Data { get; set; } = new();
}

/// <summary>Cash income list item: CaseName, MovementType, TransactionDate, DocumentNo, Description, Amount.</summary>
public class CashIncomeListItemDto
{
    /// <summary>
    /// Null when no register row matches the movement's register id.
    /// </summary>
    public string? CaseName { get; set; }
    /// <summary>
    /// Holds the movement type character as text; under the handler's filter it is always "G".
    /// </summary>
    public string? MovementType { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string? DocumentNo { get; set; }
    public string? Description { get; set; }
    public decimal? Amount { get; set; }
}
