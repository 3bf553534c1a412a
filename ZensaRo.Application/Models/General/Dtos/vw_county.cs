/*
 * Mirrors vw_Ilceler under English names; only DistrictId is numeric, and it may be null.
 */
namespace ZensaRo.Application.Models.General.Dtos;
public class vw_county
{
    public int? DistrictId { get; set; }
    public string? DistrictName { get; set; }
    public string? CityName { get; set; }
    public string? CountryName { get; set; }
    public string? CountryCode { get; set; }
}
