/*
 * Holds the incoming and outgoing quantity and amount sums p_StokHareketListesiToplam returns.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    public class StokHareketListesiToplam
    {
        public decimal? GirenMiktar { get; set; }
        public decimal? CikanMiktar { get; set; }
        public decimal? GirenTutar { get; set; }
        public decimal? CikanTutar { get; set; }
    }
}
