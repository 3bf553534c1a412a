/*
 * Holds one page of customer transaction rows together with the counters a client uses to page
 * through them. Every row field is nullable.
 */
namespace ZensaRo.Application.Features.PreAccounting.CustomerTransactionDetail
{
    public class CustomerTransactionDetailResponse
    {
        // Pagination bilgileri
        public List<CustomerTransactionDetailItemDto> Data { get; set; } = new();
        /// <summary>
        /// TotalPages, TotalCount, PageNumber and PageSize are plain settable values, and nothing
        /// in this type keeps them consistent with Data or with each other.
        /// </summary>
        public int TotalPages { get; set; }
        public int TotalCount { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }

    public class CustomerTransactionDetailItemDto
    {
        public int? TransactionId { get; set; }
        public int? ParentId { get; set; }
        public int? CustomerId { get; set; }
        public string? CustomerName { get; set; }
        public string? CustomerCode { get; set; }
        public DateTime? Date { get; set; }
        public string? DocumentNo { get; set; }
        public string? TransactionType { get; set; }
        public string? DebitCredit { get; set; }
        public decimal? Debit { get; set; }
        public decimal? Credit { get; set; }
        public string? Description { get; set; }
    }
}
