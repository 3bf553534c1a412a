/*
 * Wraps the outgoing-movement total together with one item per matching bank movement.
 */
namespace ZensaRo.Application.Features.RestaurantReport.DayEndPosExpenseTotal;

public class DayEndPosExpenseTotalResponse
{
    public decimal? Total { get; set; }
    /// <summary>
    /// Starts as an empty list, so Data is never null.
    /// </summary>
    public List<DayEndPosExpenseTotalItemDto> Data { get; set; } = new();
}

public class DayEndPosExpenseTotalItemDto
{
    public string? CaseName { get; set; }
    public string? MovementType { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string? DocumentNo { get; set; }
    public string? Description { get; set; }
    public decimal? Amount { get; set; }
}
