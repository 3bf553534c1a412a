/*
 * Carries the fields for saving a customer account transaction as a MediatR request answered with
 * Response<CustomerTransactionSaveResponse>. Operation, ChannelType, TransactionType,
 * TransactionDate, IsForeignCurrency and FeeAmount are non-nullable value types, so they always
 * hold a value. When a caller omits them, they fall back to the enum's zero member,
 * DateTime.MinValue, false or 0. Every other member may be null, so consumers must handle missing
 * IDs, amounts and texts.
 */
using MediatR;
using ZensaRo.Application.Models;
using ZensaRo.Application.Enums;

namespace ZensaRo.Application.Features.Customer.CustomerTransactionSave;

public class CustomerTransactionSaveRequest : IRequest<Response<CustomerTransactionSaveResponse>>
    {

        /// <summary>
        /// Enum-typed and non-nullable, so an unset Operation reads as the enum's zero member, as
        /// do ChannelType and TransactionType below.
        /// </summary>
        public CustomerTransactionOperationType Operation { get; set; }

        public CustomerTransactionChannelType ChannelType { get; set; }

        public CustomerTransactionType TransactionType { get; set; }

        public int? ID { get; set; }

        public int?  SourceCustomerId { get; set; }

        public int? TargetCustomerId { get; set; }

        public int? BranchId { get; set; }

        /// <summary>
        /// Non-nullable, so an omitted date arrives as DateTime.MinValue rather than null, unlike
        /// DueDate.
        /// </summary>
        public DateTime TransactionDate { get; set; }

        public DateTime? DueDate { get; set; }

        public string? DocumentNumber { get; set; }

        public string? DebitCredit { get; set; }

        public decimal? Amount { get; set; }

        public decimal? ForeignAmount { get; set; }

        public decimal? ExchangeRate { get; set; }

        public int? CurrencyID { get; set; }

        public string? CurrencyCode { get; set; }

        /// <summary>
        /// Defaults to false when not supplied, while ApplyToCurrencyMovement below can also be
        /// null.
        /// </summary>
        public bool IsForeignCurrency { get; set; }

        public bool? ApplyToCurrencyMovement { get; set; }

        public string? Description { get; set; }

        public string? ReferenceNumber { get; set; }

        public string? User { get; set; }

        public string? Connection { get; set; }

        public int? AccountId { get; set; }

        public int? CashRegisterId { get; set; }

        public string? TransactionChannelName { get; set; }

        public string? InvoiceGroupCode { get; set; }

        public string? InvoiceGroupName { get; set; }

        public int? SalesmanId { get; set; }

        public string? CustomerName { get; set; }

        public int? ReportCode1Id { get; set; }

        public int? ParentTransactionId { get; set; }

        /// <summary>
        /// Non-nullable decimal, unlike Amount, so an omitted fee reads as 0.
        /// </summary>
        public decimal FeeAmount { get; set; }

        public string? FeeDescription { get; set; }

        public Guid? GuidId { get; set; }

        public int? DeleteId { get; set; }

        public string? DeletedBy { get; set; }

        public decimal? FirstAmount { get; set; }

        public string? PosInfo { get; set; }
    }
