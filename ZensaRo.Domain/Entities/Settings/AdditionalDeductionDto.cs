/*
 * Holds one deduction entry: a description, a source field name and a decimal rate.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class AdditionalDeductionDto
    {
        public string Description { get; set; }
        public string SourceField { get; set; }
        public decimal DeductionRate { get; set; }
    }
}
