/*
 * English-named virtual-POS row returned by p_BankaPoslariGetir.
 */
namespace ZensaRo.Application.Models.Bank.Dtos;

/// <summary>
/// Has the properties of BankaPOS in the same order under English names, with every value type
/// nullable.
/// </summary>
public class BankPOSDto
{
    public int? Id { get; set; }
    public int? AccountId { get; set; }
    public string AccountCode { get; set; }
    public string AccountName { get; set; }
    /// <summary>
    /// IsActive lines up with Kullan in BankaPOS. Start, End and AdditionalNumber line up with
    /// Baslangic, Bitis and EkNumara.
    /// </summary>
    public bool? IsActive { get; set; }
    public string PosCode { get; set; }
    public string PosDescription { get; set; }
    public int? InstallmentCount { get; set; }
    public string CurrencyType { get; set; }
    public DateTime? CreatedAt { get; set; }
    public string CreatedBy { get; set; }
    public DateTime? UpdatedAt { get; set; }
    public string UpdatedBy { get; set; }
    public bool? IsDeleted { get; set; }
    public DateTime? DeletedAt { get; set; }
    public string DeletedBy { get; set; }
    public string BankName { get; set; }
    public string BranchName { get; set; }
    /// <summary>
    /// Limit is a nullable decimal, so a POS without a limit reads as null, not 0.
    /// </summary>
    public decimal? Limit { get; set; }
    public int? Start { get; set; }
    public int? End { get; set; }
    public int? AdditionalNumber { get; set; }
}
