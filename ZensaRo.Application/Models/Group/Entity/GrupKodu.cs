/*
 * Group code record with nullable id, code and name fields.
 */
namespace ZensaRo.Application.Models.Group.Entity;

public class GrupKodu
{
    public int? GrupKodID { get; set; }
    public string? GrupKod { get; set; }
    public string? GrupIsim { get; set; }
}
