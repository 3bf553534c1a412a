/*
 * English-named bank branch row returned by p_BankaSubeleriGetir and p_BankaSubeGetir.
 */
namespace ZensaRo.Application.Models.Bank.Dtos;

/// <summary>
/// Each value-type property is nullable, so a missing id, date or deleted flag reads as null rather
/// than 0, a default DateTime or false.
/// </summary>
public class BankBranchDto
{
    public int? Id { get; set; }
    public int? BankId { get; set; }
    public string BranchCode { get; set; }
    public string BranchName { get; set; }
    public string Address { get; set; }
    public string City { get; set; }
    public string District { get; set; }
    public string Phone1 { get; set; }
    public string Phone2 { get; set; }
    public string Fax { get; set; }
    public string AuthorizedPerson1 { get; set; }
    public string AuthorizedPerson2 { get; set; }
    public string Email { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// Created, updated and deleted each come as a date plus a user name, the same audit layout as
    /// BanksDto and BankAccountDto.
    /// </summary>
    public DateTime? CreatedDate { get; set; }
    public string CreatedByUser { get; set; }
    public DateTime? UpdatedDate { get; set; }
    public string UpdatedByUser { get; set; }
    public bool? IsDeleted { get; set; }
    public DateTime? DeletedDate { get; set; }
    public string DeletedByUser { get; set; }
}
