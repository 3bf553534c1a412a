/*
 * Line detail tied to a parent by UstID. It holds the stock name and code, quantity, price, VAT
 * rate, four notes, a VAT-included flag, and discount and VAT amounts.
 */
namespace ZensaRo.Domain.Entities.Customer
{
    public class CariDetay
    {
        public int? UstID { get; set; }
        public int? Tip { get; set; }
        public string? StokIsim { get; set; }
        public decimal? Miktar { get; set; }
        public decimal? Fiyat { get; set; }
        public string? StokKodu { get; set; }
        public decimal? Kdv { get; set; }
        public string? Aciklama1 { get; set; }
        public string? Aciklama2 { get; set; }
        public string? Aciklama3 { get; set; }
        public string? Aciklama4 { get; set; }
        public bool? KdvDahil { get; set; }
        /// <summary>
        /// These two amounts are non-nullable and start at 0, while the other numbers start as
        /// null.
        /// </summary>
        public decimal IndirimliTutar { get; set; }
        public decimal IndirimTutari { get; set; }
        public decimal? KdvTutari { get; set; }
        public decimal? KdvsizIndirimliBirimFiyat { get; set; }
    }
}
