/*
 * Pairs a CariID with one KapaliAlacak total, in the same shape as Data2.
 */
namespace ZensaRo.Application.Models.Invoice.Entity
{
    public class CariYaslandirmaFaturaKilitleIslemiData3
    {
        public int? CariID { get; set; }
        public decimal? KapaliAlacak { get; set; }
    }
}
