/*
 * Mirrors GrupKodlari field for field under English names; all fields are nullable, so an empty
 * instance carries no id or code.
 */
namespace ZensaRo.Application.Models.General.Dtos;

public class GroupCodesDto
{
    public int? GroupCodeId { get; set; }
    public string? GroupCodeValue { get; set; }
    public string? GroupName { get; set; }
    public string? Type { get; set; }
    public DateTime? RecordDate { get; set; }
    public string? CreatedByUser { get; set; }
    public string? Description1 { get; set; }
}
