/*
 * Carries a single description string that is non-nullable yet has no initializer, so it starts as
 * null.
 */
namespace ZensaRo.Domain.Entities.Customer
{
    public class CariHareketAciklama
    {
        public string Aciklama { get; set; }
    }
}
