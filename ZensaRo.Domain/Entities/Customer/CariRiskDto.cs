/*
 * Carries a balance, a risk text and a Durdur flag that starts as false.
 */
namespace ZensaRo.Domain.Entities.Customer
{
    public class CariRiskDto
    {
        public decimal? Bakiye { get; set; }
        public string? RiskAciklama { get; set; }
        public bool Durdur { get; set; } = false;
    }
}
