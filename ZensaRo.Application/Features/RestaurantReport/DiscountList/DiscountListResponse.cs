/*
 * Response body for the discount list: the summed discount plus one row per matching invoice.
 */
namespace ZensaRo.Application.Features.RestaurantReport.DiscountList;

public class DiscountListResponse
{
    public decimal? Total { get; set; }
    /// <summary>
    /// Starts as an empty list rather than null.
    /// </summary>
    public List<DiscountListItemDto> Data { get; set; } = new();
}

public class DiscountListItemDto
{
    public string? CaseName { get; set; }
    public string? MovementType { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string? DocumentNo { get; set; }
    public string? Description { get; set; }
    public decimal? Amount { get; set; }
}
