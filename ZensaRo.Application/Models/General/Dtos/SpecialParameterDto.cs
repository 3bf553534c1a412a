/*
 * Mirrors OzelParametreler; Value is a string, so numeric or boolean parameters need parsing by
 * whoever reads them.
 */
namespace ZensaRo.Application.Models.General.Dtos;

public class SpecialParameterDto
{
    public int ParameterId { get; set; }
    public string? ParameterName { get; set; }
    public string? Value { get; set; }
    public string? Module { get; set; }
    public DateTime? RecordDate { get; set; }
}
