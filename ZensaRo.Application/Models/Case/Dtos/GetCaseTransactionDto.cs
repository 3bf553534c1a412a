/*
 * English-named counterpart of KasaHareketGetir, with the same twenty-three properties in the same
 * order and types. It adds SalesmanCode, AccountCode and AccountID to the movement fields.
 */
namespace ZensaRo.Application.Models.Case.Dtos;

using System;

public class GetCaseTransactionDto
{
    public int? CashMovementID { get; set; }
    public string Type { get; set; }
    public string CashDeskName { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string DocumentNumber { get; set; }
    public string Description { get; set; }
    public decimal? Amount { get; set; }
    public bool? IsForeignCurrency { get; set; }
    public string CurrencyCode { get; set; }
    public decimal? AmountInCurrency { get; set; }
    public int? ReportCodeID { get; set; }
    public string ReportCode { get; set; }
    public DateTime? CreatedAt { get; set; }
    public string CreatedBy { get; set; }
    public DateTime? UpdatedAt { get; set; }
    public string UpdatedBy { get; set; }
    /// <summary>
    /// MovementType is a string here, whereas CashTransactionDto carries it as a char?, so the two
    /// DTOs cannot be mapped field for field without conversion.
    /// </summary>
    public string MovementType { get; set; }
    public string SalesmanCode { get; set; }
    public string TransactionType { get; set; }
    public int? ParentID { get; set; }

    public string AccountCode { get; set; }
    public int? AccountID { get; set; }
    public string ReferenceNumber { get; set; }
}
