/*
 * English-named bank movement report row returned by p_BankaHareketListesi.
 */
namespace ZensaRo.Application.Models.Bank.Dtos;

/// <summary>
/// All value-type properties are nullable, so a report row with an empty column keeps null rather
/// than 0 or false.
/// </summary>
public class BankActionReportDto
{
    public int? TransactionId { get; set; }
    public string BankCode { get; set; }
    public string BankName { get; set; }
    public string BranchCode { get; set; }
    public string BranchName { get; set; }
    public string AccountCode { get; set; }
    public string AccountName { get; set; }
    public string AccountType { get; set; }
    public string AccountCategory { get; set; }
    /// <summary>
    /// Type and Type2 are two separate text columns, and nothing here links one to the other.
    /// </summary>
    public string Type { get; set; }
    public string Type2 { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string DocumentNumber { get; set; }
    public string TransactionType { get; set; }
    public string Direction { get; set; }
    public decimal? Amount { get; set; }
    public decimal? TransactionFee { get; set; }
    /// <summary>
    /// Report code 1 comes both as an id (ReportCode1Id) and as text (ReportCode1). The currency is
    /// likewise given both as CurrencyId and as CurrencyCode.
    /// </summary>
    public int? ReportCode1Id { get; set; }
    public string ReportCode1 { get; set; }
    public string Description { get; set; }
    public string TargetAccountNumber { get; set; }
    public string TargetIban { get; set; }
    public DateTime? CreatedDate { get; set; }
    public string CreatedBy { get; set; }
    public DateTime? ModifiedDate { get; set; }
    public string ModifiedBy { get; set; }
    /// <summary>
    /// IsForeignCurrency, ExchangeRate and ForeignAmount are independent nullable values. Nothing
    /// here derives ForeignAmount from Amount and ExchangeRate, so each is read exactly as sent.
    /// </summary>
    public bool? IsForeignCurrency { get; set; }
    public int? CurrencyId { get; set; }
    public string CurrencyCode { get; set; }
    public decimal? ExchangeRate { get; set; }
    public decimal? ForeignAmount { get; set; }
}
