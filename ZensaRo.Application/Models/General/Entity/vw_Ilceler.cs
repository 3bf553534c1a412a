/*
 * Read shape with a nullable IlceID and text for IlceIsim, SehirIsim, Ulke and UlkeKod.
 */
namespace ZensaRo.Application.Models.General.Entity;
public class vw_Ilceler
{
    public int? IlceID { get; set; }
    public string? IlceIsim { get; set; }
    public string? SehirIsim { get; set; }
    public string? Ulke { get; set; }
    public string? UlkeKod { get; set; }
}
