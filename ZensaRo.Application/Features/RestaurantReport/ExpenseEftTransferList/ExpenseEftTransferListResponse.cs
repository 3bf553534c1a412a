/*
 * Shapes the EFT expense list result, with the overall amount in Total and one item per bank
 * movement in Data, which starts as an empty list.
 */
namespace ZensaRo.Application.Features.RestaurantReport.ExpenseEftTransferList
{
    public class ExpenseEftTransferListResponse
    {
        public decimal? Total { get; set; }
        public List<ExpenseEftTransferListItemDto> Data { get; set; } = new();
    }

    public class ExpenseEftTransferListItemDto
    {
        /// <summary>
        /// The handler sets this to an empty string for every row.
        /// </summary>
        public string? CaseName { get; set; }                // İşlem Türü
        public string? MovementType { get; set; }            // Hareket Türü
        public DateTime? TransactionDate { get; set; }       // İşlem Tarihi
        public string? DocumentNo { get; set; }              // Belge No
        public string? Description { get; set; }             // Açıklama
        public decimal? Amount { get; set; }                 // Tutar
    }
}
