/*
 * Describes one invoice-style report row for stock transfers, with customer details, dates,
 * totals, tax amounts and status flags. It only holds values: each total and discount is filled by
 * the producer, and no property is derived from another.
 */
using ZensaRo.Domain.Entities;

namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class StockTransferReportDto
    {
		public int? InvoiceId { get; set; }
		public string? InvoiceTypeReal { get; set; }
		public string? InvoiceNo { get; set; }
		/// <summary>
		/// Date and time are split into a DateTime and a TimeSpan. To get one moment, add
		/// InvoiceTime to InvoiceDate; for example, 14:30 added to a midnight date gives 14:30 on
		/// that day.
		/// </summary>
		public DateTime? InvoiceDate { get; set; }
		public TimeSpan? InvoiceTime { get; set; }
		public string? CustomerName { get; set; }
		public string? CustomerTaxNumber { get; set; }
		public int? DueDay { get; set; }
		public DateTime? DueDate { get; set; }
		public string? AK { get; set; }
		public decimal? TotalAmount { get; set; }
		public string? Currency { get; set; }
		public decimal? CurrencyAmount { get; set; }
		public decimal? SubTotal { get; set; }
		public decimal? IntermediateTotal { get; set; }
		public decimal? LineDiscount { get; set; }
		public decimal? CalculatedVAT { get; set; }
		public decimal? AdditionalDiscount { get; set; }
		public decimal? WithholdingAmount { get; set; }
		public decimal? ExciseTaxAmount { get; set; }
		public decimal? DiscountRate { get; set; }
		public decimal? DiscountAmount { get; set; }
		public decimal? TotalDiscount { get; set; }
		public decimal? PayableVAT { get; set; }
		public string? CustomerAddress { get; set; }
		public string? CustomerTaxOffice { get; set; }
		public string? CustomerPhone { get; set; }
		public string? CustomerMobile { get; set; }
		public string? CustomerCity { get; set; }
		public string? CustomerDistrict { get; set; }
		public string? Description1 { get; set; }
		public string? Description2 { get; set; }
		public string? Description3 { get; set; }
		public string? Description4 { get; set; }
		public string? Description5 { get; set; }
		public string? Description6 { get; set; }
		public string? GibDocumentType { get; set; }
		public string? GibDocumentCategory { get; set; }
		public string? GibDocumentNo { get; set; }
		public string? ETTN { get; set; }
		/// <summary>
		/// All flags are nullable bools, so a null counts as neither true nor false in a check such
		/// as == true.
		/// </summary>
		public bool? OrderStatus { get; set; }
		public bool? IsCurrencyInvoice { get; set; }
		public bool? ApplyToCustomerCurrencyMovement { get; set; }
		public bool? IsAccounted { get; set; }
		public bool? IsInvoiced { get; set; }
		public bool? ApplyToStockMovement { get; set; }
		public bool? ApplyToCustomerMovement { get; set; }
		public bool? IsCancelled { get; set; }
		public DateTime? CreatedDate { get; set; }
		public string? CreatedBy { get; set; }
		/// <summary>
		/// Audit fields are named ModifiedDate and ModifiedBy here, unlike UpdatedDate and
		/// UpdatedBy on StockTransactionListDto, so copying between the two by name leaves them
		/// empty.
		/// </summary>
		public DateTime? ModifiedDate { get; set; }
		public string? ModifiedBy { get; set; }
		public string? InvoiceCategory { get; set; }
	}
}
