/*
 * Shapes the card expense list result: Total holds the sum of amounts and Data holds one item per
 * bank movement, starting as an empty list.
 */
namespace ZensaRo.Application.Features.RestaurantReport.ExpenseCreditCardList
{
    public class ExpenseCreditCardListResponse
    {
        public decimal? Total { get; set; }
        public List<ExpenseCreditCardListItemDto> Data { get; set; } = new();
    }

    public class ExpenseCreditCardListItemDto
    {
        /// <summary>
        /// Always an empty string in the rows the handler builds.
        /// </summary>
        public string? CaseName { get; set; }                // İşlem Türü
        public string? MovementType { get; set; }            // Hareket Türü
        public DateTime? TransactionDate { get; set; }       // İşlem Tarihi
        public string? DocumentNo { get; set; }              // Belge No
        public string? Description { get; set; }             // Açıklama
        public decimal? Amount { get; set; }                 // Tutar
    }
}
