/*
 * Holds the general-total result: the summed amount of the matching invoices and one row per
 * invoice, both taken from the same filtered query.
 */
namespace ZensaRo.Application.Features.RestaurantReport.DayEndGeneralTotal;

public class DayEndGeneralTotalResponse
{
    public decimal? Total { get; set; }
    /// <summary>
    /// Starts as an empty list, so it is never null unless something assigns null.
    /// </summary>
    public List<DayEndGeneralTotalItemDto> Data { get; set; } = new List<DayEndGeneralTotalItemDto>();
}

public class DayEndGeneralTotalItemDto
{
    /// <summary>
    /// The handler always fills this with an empty string.
    /// </summary>
    public string? CaseName { get; set; }
    public string? MovementType { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string? DocumentNo { get; set; }
    public string? Description { get; set; }
    public decimal? Amount { get; set; }
}
