/*
 * Holds one flat row for the changed-price listing: StokID, StokKod, StokIsim and Barkod, record
 * and edit dates, Bakiye, four SatisFiyat and four AlisFiyat slots, six group ids, the Kdv, Oiv
 * and Otv values, eight Iskonto values, and MinimumStok and MaxsimumStok. Every member is
 * nullable, so a column that is left unset or read as NULL stays null rather than becoming zero.
 */
using System;

namespace ZensaRo.Application.Models.Stock.Entity
{
    public class FiyatiDegisenStokListesi
    {
        public int? Miktar { get; set; }
        public string? BarkodAciklama { get; set; }
        public int? StokID { get; set; }
        public string? StokIsim { get; set; }
        public string? StokKod { get; set; }
        public bool? Durumu { get; set; }
        public string? Barkod { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public DateTime? DuzenlemeTarihi { get; set; }
        /// <summary>
        /// Arithmetic on these nullable decimals uses lifted operators. For example, Bakiye *
        /// SatisFiyat1 with Bakiye = 3 and SatisFiyat1 = 10 gives 30, but gives null if either side
        /// is null, so totals need a null check or GetValueOrDefault first.
        /// </summary>
        public decimal? Bakiye { get; set; }
        public decimal? SatisFiyat1 { get; set; }
        public decimal? SatisFiyat2 { get; set; }
        public decimal? SatisFiyat3 { get; set; }
        public decimal? SatisFiyat4 { get; set; }
        public decimal? AlisFiyat1 { get; set; }
        public decimal? AlisFiyat2 { get; set; }
        public decimal? AlisFiyat3 { get; set; }
        public decimal? AlisFiyat4 { get; set; }
        public int? GrupKodu1ID { get; set; }
        public int? GrupKodu2ID { get; set; }
        public int? GrupKodu3ID { get; set; }
        public int? GrupKodu4ID { get; set; }
        public int? GrupKodu5ID { get; set; }
        public int? GrupKodu6ID { get; set; }
        public decimal? KdvAlis { get; set; }
        public decimal? KdvSatis { get; set; }
        public decimal? Oiv { get; set; }
        public decimal? Otv { get; set; }
        public decimal? OtvFiyat { get; set; }
        public decimal? IskontoAlis1 { get; set; }
        public decimal? IskontoAlis2 { get; set; }
        public decimal? IskontoAlis3 { get; set; }
        public decimal? IskontoAlis4 { get; set; }
        public decimal? IskontoSatis1 { get; set; }
        public decimal? IskontoSatis2 { get; set; }
        public decimal? IskontoSatis3 { get; set; }
        public decimal? IskontoSatis4 { get; set; }
        public decimal? MinimumStok { get; set; }
        public decimal? MaxsimumStok { get; set; }
    }
}
