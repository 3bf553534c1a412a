/*
 * Carries the discount query's result as a list of day-end rows, each holding a date, a document
 * number, a note and an amount. Data starts as an empty list, so no matches yield an empty list
 * rather than null.
 */
namespace ZensaRo.Application.Features.PreAccounting.DiscountTotal
{
    public class DiscountTotalResponse
    {
        public List<DayEndItemDto> Data { get; set; } = new();
    }

    public class DayEndItemDto
    {
        public string? CaseName { get; set; }
        public string? MovementType { get; set; }
        public DateTime? TransactionDate { get; set; }
        public string? DocumentNo { get; set; }
        public string? Description { get; set; }
        public decimal? Amount { get; set; }
    }
}
