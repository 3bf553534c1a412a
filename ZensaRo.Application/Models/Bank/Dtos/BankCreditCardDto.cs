/*
 * English-named credit-card row returned by p_BankaKrediKartlariGetir.
 */
namespace ZensaRo.Application.Models.Bank.Dtos;

/// <summary>
/// Has the properties of BankaKrediKarti in the same order under English names.
/// </summary>
public class BankCreditCardDto
{
    public int? Id { get; set; }
    public int? AccountId { get; set; }
    public string AccountCode { get; set; }
    public string AccountName { get; set; }
    /// <summary>
    /// IsActive stands where BankaKrediKarti has Kullan, and Enabled stands where it has Aktif.
    /// Keep the two flags paired the right way round when copying.
    /// </summary>
    public bool? IsActive { get; set; }
    public string Description { get; set; }
    public string CardNumber { get; set; }
    public bool? Enabled { get; set; }
    public decimal? CardLimit { get; set; }
    /// <summary>
    /// ExpiryDate is text, not a DateTime, and is kept exactly as received.
    /// </summary>
    public string ExpiryDate { get; set; }
    public int? CutOffDay { get; set; }
    public int? PaymentDay { get; set; }
    public string CurrencyType { get; set; }
    public string Description1 { get; set; }
    public string Description2 { get; set; }
    public DateTime? CreatedDate { get; set; }
    public string CreatedByUser { get; set; }
    public string BankName { get; set; }
    public string BranchName { get; set; }
}
