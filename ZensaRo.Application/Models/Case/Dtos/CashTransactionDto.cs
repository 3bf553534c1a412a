/*
 * English-named counterpart of KasaHareket for one cash desk movement. It covers the desk, type,
 * Amount and AmountInCurrency, report code, audit fields, parent link, GuidID and reference
 * number.
 */
namespace ZensaRo.Application.Models.Case.Dtos;

using System;

public class CashTransactionDto
{
    /// <summary>
    /// CashMovementID is nullable, unlike the entity's KasaHareketleriID, so a DTO built without an
    /// ID reads null.
    /// </summary>
    public int? CashMovementID { get; set; }
    public int? CashDeskID { get; set; }
    public string CashDeskCode { get; set; }
    public string CashDeskName { get; set; }
    public bool? IsActive { get; set; }
    public string Type { get; set; }
    /// <summary>
    /// MovementType is a single char? and ReportCodeID is a decimal?, the same types the entity
    /// uses.
    /// </summary>
    public char? MovementType { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string DocumentNumber { get; set; }
    public string Description { get; set; }
    public decimal? Amount { get; set; }
    public int? CurrencyID { get; set; }
    public string CurrencyCode { get; set; }
    public decimal? AmountInCurrency { get; set; }
    public bool? IsForeignCurrency { get; set; }
    public decimal? ReportCodeID { get; set; }
    public string ReportCode { get; set; }
    public string ReportCodeName { get; set; }
    public DateTime? CreatedAt { get; set; }
    public string CreatedBy { get; set; }
    public DateTime? UpdatedAt { get; set; }
    public string UpdatedBy { get; set; }
    public string TransactionType { get; set; }
    public int? ParentID { get; set; }
    public string GuidID { get; set; }

    public string ReferenceNumber { get; set; }
}
