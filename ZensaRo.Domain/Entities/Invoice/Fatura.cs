/*
 * Represents an invoice header as mutable nullable properties on top of Entity, with no logic of
 * its own. Every total (Toplam, AraToplam, HesaplananKdv, OdenecekKdv, GenelToplam and the rest)
 * is stored as given. The class never recomputes one from its parts, so whoever fills it keeps
 * them consistent. Several pairs hold related facts independently: FaturaTarihi with FaturaSaati,
 * VadeGunu with VadeTarihi, and the six G_IskontoOrani rates with the six G_IskontoTutari amounts.
 */
using ZensaRo.Domain.Abstractions;

namespace ZensaRo.Domain.Entities.Invoice
{
    public class Fatura : Entity
    {
        public int? FaturaID { get; set; }
        public int? SubeID { get; set; }
        public string? FaturaTuru { get; set; }
        public string? FaturaTipi { get; set; }
        public string? FaturaNo { get; set; }
        public DateTime? FaturaTarihi { get; set; }
        /// <summary>
        /// The time of day is kept as a separate TimeSpan?, so a full timestamp is FaturaTarihi
        /// plus FaturaSaati; for example, a date at midnight plus a FaturaSaati of 14:30:00 gives
        /// that day at 14:30.
        /// </summary>
        public TimeSpan? FaturaSaati { get; set; }
        public int? VadeGunu { get; set; }
        public DateTime? VadeTarihi { get; set; }
        public string? AK { get; set; }
        public int? GrupKodu1ID { get; set; }
        public bool? Muhasebelestirilmis { get; set; }
        public bool? FaturasiKesilmis { get; set; }
        public bool? FaturasiIptal { get; set; }
        public bool? CariHareketineIslensin { get; set; }
        public bool? StokHareketineIslensin { get; set; }
        public decimal? IskontoTutari { get; set; }
        public decimal? IskontoOrani { get; set; }
        /// <summary>
        /// Dovizli, the default currency id and the default rate are separate fields; nothing here
        /// requires a rate when Dovizli is true.
        /// </summary>
        public bool? Dovizli { get; set; }
        public int? DovizVarsayilanID { get; set; }
        public decimal? DovizVarsayilanKur { get; set; }
        public decimal? Toplam { get; set; }
        public decimal? AraToplam { get; set; }
        public decimal? SatirIskontosu { get; set; }
        public decimal? HesaplananKdv { get; set; }
        public decimal? AltIskonto { get; set; }
        public decimal? TevkifatTutari { get; set; }
        public decimal? ToplamIskonto { get; set; }
        public decimal? OdenecekKdv { get; set; }
        public decimal? GenelToplam { get; set; }
        public int? PlasiyerID { get; set; }
        public int? CariID { get; set; }
        public string? CariIsim { get; set; }
        public string? CariAdres { get; set; }
        public string? CariVergiDairesi { get; set; }
        public string? CariVergiNumarasi { get; set; }
        public string? CariTelefon { get; set; }
        public string? CariCepTelefonu { get; set; }
        public string? CariIlce { get; set; }
        public string? CariIl { get; set; }
        public string? CariUlke { get; set; }
        public int? TeslimCariID { get; set; }
        public string? TeslimCariIsim { get; set; }
        public string? TeslimCariAdres { get; set; }
        public string? TeslimCariIlce { get; set; }
        public string? TeslimCariIl { get; set; }
        public string? TeslimCariUlke { get; set; }
        public string? TeslimCariTelefon { get; set; }
        public string? TeslimCariCepTelefonu { get; set; }
        public string? Aciklama1 { get; set; }
        public string? Aciklama2 { get; set; }
        public string? Aciklama3 { get; set; }
        public string? Aciklama4 { get; set; }
        public string? Aciklama5 { get; set; }
        public string? Aciklama6 { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public string? KayitYapanKullanici { get; set; }
        public DateTime? DuzenlemeTarihi { get; set; }
        public string? DuzenlemeYapanKullanici { get; set; }
        /// <summary>
        /// Silindi is int? here, while the line classes use bool? for the same name, so code shared
        /// across them cannot treat it the same way.
        /// </summary>
        public int? Silindi { get; set; }
        public DateTime? SilinenTarih { get; set; }
        public string? SilenKullanici { get; set; }
        public bool? GelenIrsaliye { get; set; }
        /// <summary>
        /// GeciciID is a string kept beside the bool? Gecici flag, and the class links the two in
        /// no way.
        /// </summary>
        public bool? Gecici { get; set; }
        public string? GeciciID { get; set; }
        /// <summary>
        /// dtKalemler and dtFaturaKapali carry their content as plain strings, so any structure in
        /// them is parsed outside this class.
        /// </summary>
        public string? dtKalemler { get; set; }
        public string? dtFaturaKapali { get; set; }
        public bool? CariDovizHareketineIsle { get; set; }
        public int? GrupKodu2ID { get; set; }
        public string? BaglantiBelgeNo { get; set; }
        /// <summary>
        /// EkKesintiler, OtvTutari and Yuvarlama are stored amounts; this class does not apply them
        /// to GenelToplam.
        /// </summary>
        public decimal? EkKesintiler { get; set; }
        public decimal? OtvTutari { get; set; }
        public decimal? Yuvarlama { get; set; }
        public decimal? G_BirimFiyat { get; set; }
        public string? G_FiyatAktar { get; set; }
        public decimal? G_FiyatOran { get; set; }
        public bool? G_FiyatOranArttir { get; set; }
        public decimal? G_IskontoOrani1 { get; set; }
        public decimal? G_IskontoOrani2 { get; set; }
        public decimal? G_IskontoOrani3 { get; set; }
        public decimal? G_IskontoOrani4 { get; set; }
        public decimal? G_IskontoOrani5 { get; set; }
        public decimal? G_IskontoOrani6 { get; set; }
        public decimal? G_IskontoTutari1 { get; set; }
        public decimal? G_IskontoTutari2 { get; set; }
        public decimal? G_IskontoTutari3 { get; set; }
        public decimal? G_IskontoTutari4 { get; set; }
        public decimal? G_IskontoTutari5 { get; set; }
        public decimal? G_IskontoTutari6 { get; set; }
        public decimal? G_OzelIskonto { get; set; }
        public decimal? G_OzelIskontoTutar { get; set; }
        public bool? SiparisDurumu { get; set; }
        /// <summary>
        /// ETTN and the Gib fields are text and bool? values set by the caller; none is validated
        /// or generated here.
        /// </summary>
        public string? ETTN { get; set; }
        public string? GibBelgeTipi { get; set; }
        public string? GibBelgeTuru { get; set; }
        public string? GibBelgeNo { get; set; }
        public string? GibPostaKutusu { get; set; }
        public string? GibGonderimTipi { get; set; }
        public string? GibBelge { get; set; }
        public string? UlkeKod { get; set; }
        /// <summary>
        /// Separate bool? flags that may each be left null, so a null means unset rather than
        /// false.
        /// </summary>
        public bool? GibGonderimDurumu { get; set; }
        public bool? GibFaturaDurumu { get; set; }
        public int? IstisnaKodu { get; set; }
        public string? IstisnaAciklama { get; set; }
        public bool? GibRedDurumu { get; set; }
        /// <summary>
        /// OdemeBilgisiGonder does not force the payment fields below to be filled; each stays null
        /// unless set.
        /// </summary>
        public bool? OdemeBilgisiGonder { get; set; }
        public DateTime? OdemeTarihi { get; set; }
        public string? OdemeSekli { get; set; }
        public string? OdemeKodu { get; set; }
        public string? OdemeKanali { get; set; }
        public string? OdemeHesapNo { get; set; }
        public bool? EBelge { get; set; }
        public string? HarcamaBirimiVergiNo { get; set; }
        public bool? DovizliEFaturaGonder { get; set; }
        public string? ResponseCode { get; set; }
        /// <summary>
        /// The internet sale fields are all optional, and the class requires none of them together.
        /// </summary>
        public string? InternetSatisWebAdresi { get; set; }
        public DateTime? InternetSatisOdemeTarihi { get; set; }
        public string? InternetSatisOdemeSekli { get; set; }
        public string? InternetSatisOdemeAraci { get; set; }
        public DateTime? InternetSatisGonderimTarihi { get; set; }
        public string? InternetSatisTasiyanUnvan { get; set; }
        public string? InternetSatisTasiyanVKN { get; set; }
    }
}
