/*
 * Defines the bank statement result: a list of transaction rows.
 */
using System;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.PreAccounting.BankAccountTransactions
{
    public class BankAccountTransactionsResponse
    {
        public List<BankAccountTransactionItemDto> Data { get; set; } = new();
    }

    public class BankAccountTransactionItemDto
    {
        public DateTime? TransactionDate { get; set; }
        public string DocumentNo { get; set; }
        public string TransactionType { get; set; }
        /// <summary>
        /// Filled from the transaction's GC column.
        /// </summary>
        public string DebitCredit { get; set; }
        public decimal? Amount { get; set; }
        public decimal? Balance { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Taken from the row's KayitTarihi, separate from TransactionDate (IslemTarihi), which is
        /// used for ordering.
        /// </summary>
        public DateTime? RecordDate { get; set; }
        public string ReportCode { get; set; }
    }
}
