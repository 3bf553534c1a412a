/*
 * Result of the card-terminal income list: the summed amount plus one row for each matching bank
 * movement.
 */
namespace ZensaRo.Application.Features.RestaurantReport.IncomePosList;

/// <summary>
/// Response model for POS income list.
/// </summary>
public class IncomePosListResponse
{
    /// <summary>Total amount of selected POS incomes.</summary>
    public decimal? Total { get; set; }
    /// <summary>Income POS transactions list.</summary>
    public List<IncomePosListItemDto> Data { get; set; } = new();
}

/// <summary>
/// One movement row; the handler always fills CaseName with an empty string.
/// </summary>
public class IncomePosListItemDto
{
    public string? CaseName { get; set; }
    public string? MovementType { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string? DocumentNo { get; set; }
    public string? Description { get; set; }
    public decimal? Amount { get; set; }
}
