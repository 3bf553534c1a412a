/*
 * Defines the cash-desk report result: the report rows plus the paging figures the handler
 * computes.
 */
using System;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.PreAccounting.CaseTransactionReport
{
    public class CaseTransactionReportResponse
    {
        public List<CaseTransactionReportItemDto> Data { get; set; } = new();

        // Sayfalama bilgileri
        public int TotalCount { get; set; }
        /// <summary>
        /// Rounded up from TotalCount divided by PageSize when paged, and always 1 when unpaged.
        /// </summary>
        public int TotalPages { get; set; }
        public int PageNumber { get; set; }
        /// <summary>
        /// When unpaged, this holds the row count rather than a requested size.
        /// </summary>
        public int PageSize { get; set; }
        public bool HasNextPage { get; set; }
        public bool HasPreviousPage { get; set; }
    }

    public class CaseTransactionReportItemDto
    {
        /// <summary>
        /// Mirrors the transaction and currency columns, so the nullable fields carry through
        /// whatever the joined rows hold.
        /// </summary>
        public DateTime? TransactionDate { get; set; }
        public string CaseName { get; set; }
        public string Type { get; set; }
        public string DocumentNo { get; set; }
        public string Description { get; set; }
        public string MovementType { get; set; }
        public decimal? Amount { get; set; }
        public string CurrencyCode { get; set; }
        public decimal? CurrencyAmount { get; set; }
        public bool? IsForeignCurrency { get; set; }
    }
}
