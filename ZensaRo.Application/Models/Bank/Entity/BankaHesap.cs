/*
 * One bank account record, linked to a bank by BankaID and to a branch by SubeID. It holds the
 * code, number, IBAN, name, type and currency, opening date, lock state, and audit and deletion
 * fields. It also holds settings such as TaksitSayisi, Limit, KesimGunu and OdemeGunu.
 */
using System;

namespace ZensaRo.Application.Models.Bank.Entity;

public class BankaHesap
{
    public int? ID { get; set; }
    public int? BankaID { get; set; }
    public int? SubeID { get; set; }
    public string Tip { get; set; }
    public string HesapKodu { get; set; }
    public string HesapNo { get; set; }
    public string IBAN { get; set; }
    public string HesapAdi { get; set; }
    public string HesapTipi { get; set; }
    public string DovizTipi { get; set; }
    public DateTime? AcilisTarihi { get; set; }
    /// <summary>
    /// KilitAciklama is text kept beside the Kilitli flag.
    /// </summary>
    public bool? Kilitli { get; set; }
    public string KilitAciklama { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string DuzenlemeYapanKullanici { get; set; }
    public bool? Silindi { get; set; }
    public DateTime? SilinenTarih { get; set; }
    public string SilenKullanici { get; set; }
    public int? UstID { get; set; }
    public int? TaksitSayisi { get; set; }
    public bool? Kullan { get; set; }
    public decimal? Limit { get; set; }
    public int? KesimGunu { get; set; }
    public int? OdemeGunu { get; set; }
    public string Aciklama1 { get; set; }
    public string Aciklama2 { get; set; }
    public bool? Aktif { get; set; }
    /// <summary>
    /// SonKullanma is kept as a string, not a DateTime, so whatever format it holds is not parsed
    /// here; Baslangic, Bitis and EkNumara are int?.
    /// </summary>
    public string SonKullanma { get; set; }
    public int? Baslangic { get; set; }
    public int? Bitis { get; set; }
    public int? EkNumara { get; set; }
}
