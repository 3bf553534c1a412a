/*
 * One account movement row used for aging: dates, document number, day count, amount and adat
 * amount. It also carries the account's contact and tax details, repeated on each row. CariID is
 * the member it shares with the per-account totals in CariYaslandirmaFaturaKilitleIslemiData2 and
 * Data3.
 */
using System;

namespace ZensaRo.Application.Models.Invoice.Entity
{
    public class CariYaslandirmaFaturaKilitleIslemiData1
    {
        public DateTime? Tarih { get; set; }
        public string? FisNo { get; set; }
        public string? Aciklama { get; set; }
        public DateTime? VadeTarihi { get; set; }
        public int? Gun { get; set; }
        public decimal? Tutar { get; set; }
        public decimal? AdatTutari { get; set; }
        public string? HareketTipi { get; set; }
        public string? Tip { get; set; }
        public string? CariKod { get; set; }
        public string? CariIsim { get; set; }
        public string? Telefon1 { get; set; }
        public string? VergiDairesi { get; set; }
        public string? VergiNumarasi { get; set; }
        public string? Ilce { get; set; }
        public string? Il { get; set; }
        public int? CariID { get; set; }
    }
}
