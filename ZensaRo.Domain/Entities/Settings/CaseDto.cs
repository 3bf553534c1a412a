/*
 * Describes one cash desk record: branch, opening balances, currency and audit fields, with
 * deletion tracked through IsDeleted, DeletedBy and DeletedAt alongside the created and updated
 * fields.
 */
using System;

namespace ZensaRo.Domain.Entities.Settings
{
    public class CaseDto
    {
        public int? CashDeskID { get; set; }
        public int? BranchID { get; set; }
        public bool? IsActive { get; set; }
        public string CashDeskCode { get; set; }
        public string CashDeskName { get; set; }
        public DateTime? StartDate { get; set; }
        public decimal? OpeningBalance { get; set; }
        /// <summary>
        /// OpeningBalance, OpeningBalanceInCurrency, ExchangeRate, CurrencyID and CurrencyCode are
        /// set independently, and nothing here keeps them consistent with one another.
        /// </summary>
        public decimal? OpeningBalanceInCurrency { get; set; }
        public decimal? ExchangeRate { get; set; }
        public bool? IsForeignCurrency { get; set; }
        public int? CurrencyID { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string UpdatedBy { get; set; }
        public bool? IsDeleted { get; set; }
        public string DeletedBy { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string CurrencyCode { get; set; }
        public string AuthorizedUser { get; set; }
    }
}
