/*
 * One credit-card row of p_BankaKrediKartlariGetir, with its account, bank and branch names.
 */
namespace ZensaRo.Application.Models.Bank.Entity;

/// <summary>
/// Kullan and Aktif are two separate nullable flags, so a card can have one set and the other unset
/// or null.
/// </summary>
public class BankaKrediKarti
{
    public int? ID { get; set; }
    public int? HesapID { get; set; }
    public string HesapKodu { get; set; }
    public string HesapAdi { get; set; }
    public bool? Kullan { get; set; }
    public string Tanimi { get; set; }
    public string KartNo { get; set; }
    public bool? Aktif { get; set; }
    public decimal? KartLimiti { get; set; }
    /// <summary>
    /// SonKullanmaTarihi is text, not a DateTime. KesimGunu and OdemeGunu are nullable ints, and no
    /// day range is checked here.
    /// </summary>
    public string SonKullanmaTarihi { get; set; }
    public int? KesimGunu { get; set; }
    public int? OdemeGunu { get; set; }
    public string DovizTipi { get; set; }
    public string Aciklama1 { get; set; }
    public string Aciklama2 { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string KayitYapanKullanici { get; set; }
    public string BankaAdi { get; set; }
    public string SubeAdi { get; set; }
}
