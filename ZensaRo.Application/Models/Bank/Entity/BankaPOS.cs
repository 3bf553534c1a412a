/*
 * One virtual-POS row of p_BankaPoslariGetir, with its account, bank and branch names.
 */
namespace ZensaRo.Application.Models.Bank.Entity;

/// <summary>
/// Every value-type property is nullable, so a missing id, count, date, flag or limit reads as
/// null.
/// </summary>
public class BankaPOS
{
    public int? ID { get; set; }
    public int? HesapID { get; set; }
    public string HesapKodu { get; set; }
    public string HesapAdi { get; set; }
    public bool? Kullan { get; set; }
    public string PosKod { get; set; }
    public string PosTanimi { get; set; }
    public int? TaksitSayisi { get; set; }
    public string DovizTipi { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string DuzenlemeYapanKullanici { get; set; }
    /// <summary>
    /// Silindi, SilinenTarih and SilenKullanici record the deletion, as
    /// KayitTarihi/KayitYapanKullanici do for creation and DuzenlemeTarihi/DuzenlemeYapanKullanici
    /// do for edits.
    /// </summary>
    public bool? Silindi { get; set; }
    public DateTime? SilinenTarih { get; set; }
    public string SilenKullanici { get; set; }
    public string BankaAdi { get; set; }
    public string SubeAdi { get; set; }
    public decimal? Limit { get; set; }
    /// <summary>
    /// Baslangic, Bitis and EkNumara are nullable ints. No range, and no order between Baslangic
    /// and Bitis, is checked here.
    /// </summary>
    public int? Baslangic { get; set; }
    public int? Bitis { get; set; }
    public int? EkNumara { get; set; }
}
