/*
 * Mirrors vw_Sirketler; ID and Year are non-nullable and start at 0.
 */
namespace ZensaRo.Application.Models.General.Dtos;

public class Vw_CompanyDto
{
    public int ID { get; set; }
    public string? CompanyCode { get; set; }
    public string? CompanyName { get; set; }
    public int Year { get; set; }
}
