/*
 * A report row for a bank movement, identified by HareketID. It adds bank, branch and account
 * descriptors (codes, names, HesapTuru, HesapTipi) to the movement's own fields.
 */
using System;

namespace ZensaRo.Application.Models.Bank.Entity;

public class BankaHareketRaporu
{
    /// <summary>
    /// Every member is nullable, including KayitTarihi, which is a non-nullable DateTime in
    /// BankaHareketleri, so a report row may carry no record date.
    /// </summary>
    public int? HareketID { get; set; }
    public string BankaKodu { get; set; }
    public string BankaAdi { get; set; }
    public string SubeKodu { get; set; }
    public string SubeAdi { get; set; }
    public string HesapKodu { get; set; }
    public string HesapAdi { get; set; }
    public string HesapTuru { get; set; }
    public string HesapTipi { get; set; }
    public string Tip { get; set; }
    public string Tip2 { get; set; }
    public DateTime? IslemTarihi { get; set; }
    public string BelgeNo { get; set; }
    public string IslemTipi { get; set; }
    public string GC { get; set; }
    public decimal? Tutar { get; set; }
    public decimal? IslemMasrafi { get; set; }
    public int? RaporKodu1ID { get; set; }
    /// <summary>
    /// RaporKodu1 sits beside RaporKodu1ID, so the row carries both the code's ID and its text.
    /// </summary>
    public string RaporKodu1 { get; set; }
    public string Aciklama { get; set; }
    public string IslemHesapNo { get; set; }
    public string IslemIBAN { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string DuzenlemeYapanKullanici { get; set; }
    public bool? Dovizli { get; set; }
    public int? DovizID { get; set; }
    public string DovizKod { get; set; }
    public decimal? Kur { get; set; }
    public decimal? DovizTutar { get; set; }
}
