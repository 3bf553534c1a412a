/*
 * Carries one customer transaction row with English member names. It holds dates, receipt and type
 * texts, local and foreign currency amounts with a rate, links to branch, customer, currency and
 * salesperson, audit fields and instalment-return details. All members are plain auto-properties
 * with no logic.
 */
namespace ZensaRo.Domain.Entities.Customer
{
    public class CustomerTransactionDto
    {
        /// <summary>
        /// CustomerTransactionId is the only non-nullable member, so a new instance holds 0 until
        /// set.
        /// </summary>
        public int CustomerTransactionId { get; set; }
        public int? BranchId { get; set; }
        public int? CustomerId { get; set; }
        public DateTime? Date { get; set; }
        public DateTime? DueDate { get; set; }
        public string? ReceiptNo { get; set; }
        public string? TransactionType { get; set; }
        public string? DebitCreditType { get; set; }
        /// <summary>
        /// Debit, Credit and their foreign currency pair are set independently; nothing here
        /// derives one from another via ExchangeRate.
        /// </summary>
        public decimal? Debit { get; set; }
        public decimal? Credit { get; set; }
        public decimal? ForeignCurrencyDebit { get; set; }
        public decimal? ForeignCurrencyCredit { get; set; }
        public decimal? ExchangeRate { get; set; }
        public int? CurrencyId { get; set; }
        public string? Description { get; set; }
        public int? GroupCode1Id { get; set; }
        public int? SalespersonId { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string? CreatedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public string? ModifiedBy { get; set; }
        public bool? IsDeleted { get; set; }
        public DateTime? DeletedDate { get; set; }
        public string? DeletedBy { get; set; }
        public int? ParentId { get; set; }
        public string? ConnectionInfo { get; set; }
        /// <summary>
        /// GuidId is a string, not a Guid, so its format is not checked here.
        /// </summary>
        public string? GuidId { get; set; }
        public string? ReferenceNo { get; set; }
        public string? Type { get; set; }
        public bool? IncludeInForeignCurrencyTransaction { get; set; }
        public string? RestaurantDescription { get; set; }
        public string? InvoiceGroupCode { get; set; }
        public string? InvoiceGroupKodAlt { get; set; }
        public bool? IsInstallmentReturn { get; set; }
        /// <summary>
        /// InstallmentReturnTransactionIds is one string, not a list of ids.
        /// </summary>
        public string? InstallmentReturnTransactionIds { get; set; }
    }
}
