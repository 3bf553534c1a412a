/*
 * One bank account transaction, linked to its account by HesapID, with type codes, date, document
 * number, the GC code, amount and fee, report code, counterparty account number and IBAN, currency
 * fields, and audit, soft-delete and linking fields.
 */
namespace ZensaRo.Domain.Entities.Bank;

public class BankaHareketleri
{
    public int? ID { get; set; }
    public int? HesapID { get; set; }
    public string? Tip { get; set; }
    public string? Tip2 { get; set; }
    public DateTime? IslemTarihi { get; set; }
    public string? BelgeNo { get; set; }
    public string? IslemTipi { get; set; }
    public string? GC { get; set; }
    /// <summary>
    /// Tutar, IslemMasrafi, Tutar2, DovizTutar and AnaPara are independent stored amounts; this
    /// class computes no total from them.
    /// </summary>
    public decimal? Tutar { get; set; }
    public decimal? IslemMasrafi { get; set; }
    public int? RaporKodu1ID { get; set; }
    public string? Aciklama { get; set; }
    public int? IslemID { get; set; }
    public string? IslemHesapNo { get; set; }
    public string? IslemIBAN { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    public bool? Silindi { get; set; }
    public DateTime? SilinenTarih { get; set; }
    public string? SilenKullanici { get; set; }
    /// <summary>
    /// Guid is a plain string, not System.Guid, so no format is enforced on it.
    /// </summary>
    public string? Guid { get; set; }
    public string? RefNo { get; set; }
    public int? UstID { get; set; }
    public decimal? Kur { get; set; }
    public int? DovizID { get; set; }
    public bool? Dovizli { get; set; }
    public decimal? DovizTutar { get; set; }
    public decimal? Tutar2 { get; set; }
    public bool? EkDurum { get; set; }
    public decimal? AnaPara { get; set; }
    public string? Baglanti { get; set; }
}
