/*
 * English-named bank account row with bank and branch names, returned by p_BankaHesapBilgisi(_Kod).
 */
namespace ZensaRo.Application.Models.Bank.Dtos;

/// <summary>
/// Holds the BankAccountDto columns in the same order, with BranchName and BankName added after
/// BranchId, the same two names BankaHesapBilgisi carries as SubeAdi and BankaAdi.
/// </summary>
public class BankAccountInformationDto
{
    public int? Id { get; set; }
    public int? BankId { get; set; }
    public int? BranchId { get; set; }
    public string BranchName { get; set; }
    public string BankName { get; set; }
    public string Type { get; set; }
    public string AccountCode { get; set; }
    public string AccountNumber { get; set; }
    /// <summary>
    /// Several names differ from BankAccountDto only in spelling or casing: Iban against IBAN,
    /// CreatedBy against CreatedByUser, CutoffDay against CutOffDay. Anything that copies one type
    /// into the other by property name will skip these.
    /// </summary>
    public string Iban { get; set; }
    public string AccountName { get; set; }
    public string AccountType { get; set; }
    public string CurrencyType { get; set; }
    public DateTime? OpeningDate { get; set; }
    public bool? IsLocked { get; set; }
    public string LockDescription { get; set; }
    public DateTime? CreatedDate { get; set; }
    public string CreatedBy { get; set; }
    public DateTime? UpdatedDate { get; set; }
    public string UpdatedBy { get; set; }
    public bool? IsDeleted { get; set; }
    public DateTime? DeletedDate { get; set; }
    public string DeletedBy { get; set; }
    public int? ParentId { get; set; }
    public int? InstallmentCount { get; set; }
    public bool? IsInUse { get; set; }
    public decimal? Limit { get; set; }
    public int? CutoffDay { get; set; }
    public int? PaymentDay { get; set; }
    public string Note1 { get; set; }
    public string Note2 { get; set; }
    public bool? IsActive { get; set; }
    /// <summary>
    /// ExpiryDate is a string, not a DateTime, so it keeps the text as received and nothing here
    /// parses it.
    /// </summary>
    public string ExpiryDate { get; set; }
    public int? StartMonth { get; set; }
    public int? EndMonth { get; set; }
    public int? AdditionalNumber { get; set; }
}
