/*
 * English-named bank account row returned by p_BankaHesaplariGetir.
 */
namespace ZensaRo.Application.Models.Bank.Dtos;

/// <summary>
/// Every value-type property is nullable, so a column the procedure leaves empty stays null instead
/// of becoming 0, false or a default DateTime. The strings have no initializer and start as null
/// until set.
/// </summary>
public class BankAccountDto
{
    public int? Id { get; set; }
    public int? BankId { get; set; }
    public int? BranchId { get; set; }
    public string Type { get; set; }
    public string AccountCode { get; set; }
    public string AccountNumber { get; set; }
    public string IBAN { get; set; }
    public string AccountName { get; set; }
    public string AccountType { get; set; }
    public string CurrencyType { get; set; }
    public DateTime? OpeningDate { get; set; }
    public bool? IsLocked { get; set; }
    public string LockDescription { get; set; }
    public DateTime? CreatedDate { get; set; }
    public string CreatedByUser { get; set; }
    public DateTime? UpdatedDate { get; set; }
    public string UpdatedByUser { get; set; }
    public bool? IsDeleted { get; set; }
    public DateTime? DeletedDate { get; set; }
    public string DeletedByUser { get; set; }
    public int? ParentId { get; set; }
    public int? InstallmentCount { get; set; }
    public bool? IsUsed { get; set; }
    public decimal? Limit { get; set; }
    public int? CutOffDay { get; set; }
    public int? PaymentDay { get; set; }
    /// <summary>
    /// BankAccountInformationDto holds the same slots under other names. Description1/Description2
    /// and LastUsage here are Note1/Note2 and ExpiryDate there, Start/End are StartMonth/EndMonth,
    /// and IsUsed is IsInUse.
    /// </summary>
    public string Description1 { get; set; }
    public string Description2 { get; set; }
    public bool? IsActive { get; set; }
    public string LastUsage { get; set; }
    public int? Start { get; set; }
    public int? End { get; set; }
    public int? AdditionalNumber { get; set; }
}
