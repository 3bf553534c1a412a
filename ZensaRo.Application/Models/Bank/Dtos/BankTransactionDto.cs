/*
 * English-named bank movement row returned by p_BankaHareketiGetir.
 */
namespace ZensaRo.Application.Models.Bank.Dtos;

public class BankTransactionDto
{
    /// <summary>
    /// ID, RecordDate and IsDeleted are the only non-nullable value types. An unset row therefore
    /// reads as ID 0, the default DateTime and not deleted, while every other number, date and flag
    /// stays null.
    /// </summary>
    public int ID { get; set; }
    public int? AccountId { get; set; }
    public string Type { get; set; }
    public string SubType { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string DocumentNumber { get; set; }
    public string TransactionType { get; set; }
    public string CreditDebit { get; set; }
    public decimal? Amount { get; set; }
    public decimal? TransactionFee { get; set; }
    /// <summary>
    /// Report code 1 appears twice: as the nullable id ReportCode1Id here and as the text
    /// ReportCode1 near the end. The currency likewise appears as CurrencyId and CurrencyCode.
    /// </summary>
    public int? ReportCode1Id { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// TransactionId is a separate nullable id from ID. ParentId is another nullable link, so
    /// either can be absent without affecting ID.
    /// </summary>
    public int? TransactionId { get; set; }
    public string TransactionAccountNumber { get; set; }
    public string TransactionIban { get; set; }
    public DateTime RecordDate { get; set; }
    public string CreatedBy { get; set; }
    public DateTime? UpdatedAt { get; set; }
    public string UpdatedBy { get; set; }
    public bool IsDeleted { get; set; }
    public DateTime? DeletedAt { get; set; }
    public string DeletedBy { get; set; }
    public string Guid { get; set; }
    public string ReferenceNumber { get; set; }
    public int? ParentId { get; set; }
    /// <summary>
    /// ExchangeRate, ForeignCurrencyAmount, SecondaryAmount and PrincipalAmount are carried as
    /// given. Nothing here computes them from Amount.
    /// </summary>
    public decimal? ExchangeRate { get; set; }
    public int? CurrencyId { get; set; }
    public bool? IsForeignCurrency { get; set; }
    public decimal? ForeignCurrencyAmount { get; set; }
    public decimal? SecondaryAmount { get; set; }
    public bool? ExtraStatus { get; set; }
    public decimal? PrincipalAmount { get; set; }
    public string Connection { get; set; }
    public string ReportCode1 { get; set; }
    public string CurrencyCode { get; set; }
}
