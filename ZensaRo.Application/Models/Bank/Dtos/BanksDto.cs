/*
 * English-named bank row returned by p_BankalariGetir.
 */
namespace ZensaRo.Application.Models.Bank.Dtos;

/// <summary>
/// Every value type is nullable, including ID and BranchID, so a missing id reads as null, not 0.
/// Each audit step comes as a date plus a user name.
/// </summary>
public class BanksDto
{
    public int? ID { get; set; }
    public int? BranchID { get; set; }
    public string BankName { get; set; }
    public string Website { get; set; }
    public DateTime? CreatedAt { get; set; }
    public string CreatedBy { get; set; }
    public DateTime? UpdatedAt { get; set; }
    public string UpdatedBy { get; set; }
    public bool? IsDeleted { get; set; }
    public DateTime? DeletedAt { get; set; }
    public string DeletedBy { get; set; }
}
