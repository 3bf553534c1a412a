/*
 * Holds one bank account movement, linked to its account by HesapID and to a parent by UstID. It
 * carries Tip and Tip2, date, document number, GC, amount and fee, report code, IslemHesapNo and
 * IslemIBAN, currency fields, audit and deletion fields, and Guid and RefNo.
 */
namespace ZensaRo.Application.Models.Bank.Entity;

using System;

public class BankaHareketleri
{
    /// <summary>
    /// ID, KayitTarihi and Silindi are the only non-nullable members; an unset KayitTarihi holds
    /// DateTime.MinValue rather than null.
    /// </summary>
    public int ID { get; set; }
    public int? HesapID { get; set; }
    public string Tip { get; set; }
    public string Tip2 { get; set; }
    public DateTime? IslemTarihi { get; set; }
    public string BelgeNo { get; set; }
    public string IslemTipi { get; set; }
    public string GC { get; set; }
    public decimal? Tutar { get; set; }
    public decimal? IslemMasrafi { get; set; }
    public int? RaporKodu1ID { get; set; }
    public string Aciklama { get; set; }
    public int? IslemID { get; set; }
    public string IslemHesapNo { get; set; }
    public string IslemIBAN { get; set; }
    public DateTime KayitTarihi { get; set; }
    public string KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string DuzenlemeYapanKullanici { get; set; }
    public bool Silindi { get; set; }
    public DateTime? SilinenTarih { get; set; }
    public string SilenKullanici { get; set; }
    public string Guid { get; set; }
    public string RefNo { get; set; }
    public int? UstID { get; set; }
    public decimal? Kur { get; set; }
    public int? DovizID { get; set; }
    public bool? Dovizli { get; set; }
    public decimal? DovizTutar { get; set; }
    /// <summary>
    /// Tutar2, AnaPara and DovizTutar are stored beside Tutar as separate nullable decimals;
    /// nothing in the class derives them from each other or from Kur.
    /// </summary>
    public decimal? Tutar2 { get; set; }
    public bool? EkDurum { get; set; }
    public decimal? AnaPara { get; set; }
    public string Baglanti { get; set; }
    public string RaporKodu1 { get; set; }
    public string DovizKod { get; set; }
}
