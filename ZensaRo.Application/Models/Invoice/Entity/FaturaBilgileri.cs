/*
 * Holds one invoice header as a flat record with no logic. It covers numbering and dates, status
 * flags, discount and tax totals, currency, Plasiyer, the billed and delivery parties stored as
 * text, six descriptions, audit and deletion fields, and a G_-prefixed price and discount block.
 * It also has e-document, payment, shipment and internet-sale details. Almost every member is
 * nullable, so unset values read as null, and every total is stored as given rather than computed
 * from other members.
 */
using System;
using static System.Runtime.InteropServices.JavaScript.JSType;

namespace ZensaRo.Application.Models.Invoice.Entity
{
    public class FaturaBilgileri
    {
        public int? FaturaID { get; set; }
        public int? SubeID { get; set; }
        public string? FaturaTuru { get; set; }
        public string? FaturaTipi { get; set; }
        public string? FaturaNo { get; set; }
        /// <summary>
        /// Date and time are kept apart: FaturaTarihi is a nullable DateTime and FaturaSaati a
        /// nullable TimeSpan, so a caller needing one moment must combine them. SevkTarihi and
        /// SevkSaati below follow the same split.
        /// </summary>
        public DateTime? FaturaTarihi { get; set; }
        public TimeSpan? FaturaSaati { get; set; }
        /// <summary>
        /// VadeGunu and VadeTarihi are both stored, and nothing here keeps one consistent with the
        /// other.
        /// </summary>
        public int? VadeGunu { get; set; }
        public DateTime? VadeTarihi { get; set; }
        public string? AK { get; set; }
        /// <summary>
        /// Each group code is stored both as an ID and as text, and the two are not kept in sync by
        /// this class.
        /// </summary>
        public int? GrupKodu1ID { get; set; }
        public string? GrupKod { get; set; }
        public int? GrupKodu2ID { get; set; }
        public string? GrupKod2 { get; set; }
        public bool? Muhasebelestirilmis { get; set; }
        public bool? FaturasiKesilmis { get; set; }
        public bool? FaturasiIptal { get; set; }
        public bool? CariHareketineIslensin { get; set; }
        public bool? StokHareketineIslensin { get; set; }
        /// <summary>
        /// IskontoTutari and IskontoOrani are independent values, as are the totals from Toplam to
        /// GenelToplam. Changing one never updates another.
        /// </summary>
        public decimal? IskontoTutari { get; set; }
        public decimal? IskontoOrani { get; set; }
        public bool? Dovizli { get; set; }
        public int? DovizVarsayilanID { get; set; }
        public string? DovizBirim { get; set; }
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
        public string? Plasiyer { get; set; }
        /// <summary>
        /// The billed party's code, name, address and tax details are held as the header's own
        /// values, so edits made elsewhere do not reach them through this class.
        /// </summary>
        public int? CariID { get; set; }
        public string? CariKodu { get; set; }
        public string? CariIsim { get; set; }
        public string? CariAdres { get; set; }
        public string? CariVergiDairesi { get; set; }
        public string? CariVergiNumarasi { get; set; }
        public string? CariTelefon { get; set; }
        public string? CariCepTelefonu { get; set; }
        public string? CariIl { get; set; }
        public string? CariIlce { get; set; }
        public string? CariUlke { get; set; }
        /// <summary>
        /// The Teslim members repeat the party fields for a second party, which can differ from the
        /// billed one.
        /// </summary>
        public int? TeslimCariID { get; set; }
        public string? TeslimCariKodu { get; set; }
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
        /// Silindi is an int? here but a bool? in BulkInvoiceDetail, so copying between the two
        /// needs a conversion.
        /// </summary>
        public int? Silindi { get; set; }
        public DateTime? SilinenTarih { get; set; }
        public string? SilenKullanici { get; set; }
        public string? BaglantiBelgeNo { get; set; }
        public bool? CariDovizHareketineIsle { get; set; }
        public decimal? EkKesintiler { get; set; }
        public decimal? OtvTutari { get; set; }
        public decimal? Yuvarlama { get; set; }
        /// <summary>
        /// The G_ members repeat the line model's six-slot discount layout, pairing G_IskontoOrani1
        /// with G_IskontoTutari1 and so on. Alongside these sit a unit price, a ratio, a string
        /// G_FiyatAktar and a nullable bool G_FiyatOranArttir.
        /// </summary>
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
        /// ETTN and the Gib members are plain strings plus one nullable bool, and nothing here
        /// checks their format.
        /// </summary>
        public string? ETTN { get; set; }
        public string? GibBelgeTipi { get; set; }
        public string? GibBelgeTuru { get; set; }
        public string? GibBelgeNo { get; set; }
        public string? GibPostaKutusu { get; set; }
        public string? GibGonderimTipi { get; set; }
        public string? HarcamaBirimiVergiNo { get; set; }
        public bool? GibGonderimDurumu { get; set; }
        /// <summary>
        /// This is the only non-nullable member of the class, so it defaults to false and can never
        /// be null, unlike every other flag here.
        /// </summary>
        public bool OdemeBilgisiGonder { get; set; }
        public DateTime? OdemeTarihi { get; set; }
        public string? OdemeSekli { get; set; }
        public string? OdemeKodu { get; set; }
        public string? OdemeKanali { get; set; }
        public string? OdemeHesapNo { get; set; }
        /// <summary>
        /// These shipment members keep their own Adres, Il and Ilce, separate from the party
        /// address members above.
        /// </summary>
        public string? Adres { get; set; }
        public string? AracPlakano { get; set; }
        public string? DorsePlaka { get; set; }
        public string? EkDokumanID { get; set; }
        public DateTime? EkDokumanTarihi { get; set; }
        public string? Il { get; set; }
        public string? Ilce { get; set; }
        public string? PostaKodu { get; set; }
        public DateTime? SevkTarihi { get; set; }
        public TimeSpan? SevkSaati { get; set; }
        public string? SiparisNumarasi { get; set; }
        public DateTime? SiparisTarihi { get; set; }
        public string? SoforAdi { get; set; }
        public string? SoforSoyadi { get; set; }
        public string? SoforTcNo { get; set; }
        public string? TasiyiciUnvan { get; set; }
        public string? TasiyiciVKNTCKN { get; set; }
        /// <summary>
        /// ToplamTutar is a separate value from Toplam and GenelToplam.
        /// </summary>
        public decimal? ToplamTutar { get; set; }
        public bool? EBelge { get; set; }
        public bool? DovizliEFaturaGonder { get; set; }
        /// <summary>
        /// The InternetSatis members are all nullable and stored independently of the payment
        /// members above.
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
