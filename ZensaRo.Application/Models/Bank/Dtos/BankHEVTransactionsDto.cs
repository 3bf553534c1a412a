/*
 * English-named transfer (havale/EFT) row returned by p_BankaHEVHareketleri.
 */
namespace ZensaRo.Application.Models.Bank.Dtos;

/// <summary>
/// Has the properties of BankaHEVHareketleri in the same order under English names. Guid is a
/// string in both types.
/// </summary>
public class BankHEVTransactionsDto
{
    public string Guid { get; set; }
    public int? AccountId { get; set; }
    public string AccountCode { get; set; }
    public string AccountName { get; set; }
    public string Branch { get; set; }
    public string Bank { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string DocumentNumber { get; set; }
    public string TransactionType { get; set; }
    /// <summary>
    /// Direction stands where BankaHEVHareketleri has GC and, like it, is text rather than a flag.
    /// </summary>
    public string Direction { get; set; }
    public decimal? Amount { get; set; }
    public decimal? TransactionFee { get; set; }
    public string ReportCode1 { get; set; }
    public string Description { get; set; }
    public string SecondaryDescription { get; set; }
    /// <summary>
    /// The Counter* group sits where BankaHEVHareketleri has Banka2, Sube2, IslemKodu, IslemHesapNo
    /// and IslemIBAN. By position, CounterAccountCode lines up with IslemKodu.
    /// </summary>
    public string CounterBank { get; set; }
    public string CounterBranch { get; set; }
    public string CounterAccountCode { get; set; }
    public string CounterAccountNumber { get; set; }
    public string CounterIban { get; set; }
    public DateTime? CreatedDate { get; set; }
    public string CreatedBy { get; set; }
}
