/*
 * Holds one row of the document report pr_GetAllDocumentReport returns, read by the warehouse
 * transfer and all-documents reports.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    /// <summary>
    /// Its content is close to FaturaAG's, but it has DovizBirimi where FaturaAG has DovizKod, and
    /// it adds SiparisDurumu. It lacks FaturaTipi, CariID, CariKod and the Plasiyer*, Grup* and
    /// TeslimCari* members, among others.
    /// </summary>
    public class StokTransferRaporu
    {
        public int? FaturaID { get; set; }
        public string? FaturaTipiGercek { get; set; }
        public string? FaturaNo { get; set; }
        public DateTime? FaturaTarihi { get; set; }
        /// <summary>
        /// The time of day is a separate TimeSpan?. A full timestamp is FaturaTarihi's date plus
        /// FaturaSaati, so a date part at midnight plus 14:30:00 gives 14:30 that day; a null in
        /// either leaves the lifted sum null.
        /// </summary>
        public TimeSpan? FaturaSaati { get; set; }
        public string? CariIsim { get; set; }
        public string? CariVergiNumarasi { get; set; }
        public int? VadeGunu { get; set; }
        public DateTime? VadeTarihi { get; set; }
        public string? AK { get; set; }
        public decimal? GenelToplam { get; set; }
        public string? DovizBirimi { get; set; }
        public decimal? DovizTutar { get; set; }
        public decimal? Toplam { get; set; }
        public decimal? AraToplam { get; set; }
        public decimal? SatirIskontosu { get; set; }
        public decimal? HesaplananKdv { get; set; }
        public decimal? AltIskonto { get; set; }
        public decimal? TevkifatTutari { get; set; }
        public decimal? OtvTutari { get; set; }
        public decimal? IskontoOrani { get; set; }
        public decimal? IskontoTutari { get; set; }
        public decimal? ToplamIskonto { get; set; }
        public decimal? OdenecekKdv { get; set; }
        public string? CariAdres { get; set; }
        public string? CariVergiDairesi { get; set; }
        public string? CariTelefon { get; set; }
        public string? CariCepTelefonu { get; set; }
        public string? CariIl { get; set; }
        public string? CariIlce { get; set; }
        public string? Aciklama1 { get; set; }
        public string? Aciklama2 { get; set; }
        public string? Aciklama3 { get; set; }
        public string? Aciklama4 { get; set; }
        public string? Aciklama5 { get; set; }
        public string? Aciklama6 { get; set; }
        public string? GibBelgeTipi { get; set; }
        public string? GibBelgeTuru { get; set; }
        public string? GibBelgeNo { get; set; }
        public string? ETTN { get; set; }
        /// <summary>
        /// SiparisDurumu appears in no other class here. Like the flags after it, it is bool?, so
        /// null differs from false, and == true treats null as false.
        /// </summary>
        public bool? SiparisDurumu { get; set; }
        public bool? Dovizli { get; set; }
        public bool? CariDovizHareketineIsle { get; set; }
        public bool? Muhasebelestirilmis { get; set; }
        public bool? FaturasiKesilmis { get; set; }
        public bool? StokHareketineIslensin { get; set; }
        public bool? CariHareketineIslensin { get; set; }
        public bool? FaturasiIptal { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public string? KayitYapanKullanici { get; set; }
        public DateTime? DuzenlemeTarihi { get; set; }
        public string? DuzenlemeYapanKullanici { get; set; }
        /// <summary>
        /// FaturaTuru sits after the audit fields, apart from FaturaTipiGercek at the top; both are
        /// plain strings with no fixed set of values here.
        /// </summary>
        public string? FaturaTuru { get; set; }
    }
}
