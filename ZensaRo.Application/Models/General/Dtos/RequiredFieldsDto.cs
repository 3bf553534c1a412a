/*
 * Mirrors ZorunluAlanlar: an ID with Module and ControlName strings.
 */
namespace ZensaRo.Application.Models.General.Dtos;

public class RequiredFieldsDto
{
    public int ID { get; set; }
    public string? Module { get; set; }
    public string? ControlName { get; set; }
}
