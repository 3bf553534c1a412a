/*
 * Pairs a CariID with one Alacak total, and both values are nullable.
 */
namespace ZensaRo.Application.Models.Invoice.Entity
{
    public class CariYaslandirmaFaturaKilitleIslemiData2
    {
        public int? CariID { get; set; }
        public decimal? Alacak { get; set; }
    }
}
