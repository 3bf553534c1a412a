/*
 * Nullable id, code and name, shaped the same as GrupKodu.
 */
namespace ZensaRo.Application.Models.Group.Dtos;

public class GroupCode
{
    public int? GroupCodeID { get; set; }
    public string? Code { get; set; }
    public string? Name { get; set; }
}
