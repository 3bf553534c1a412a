/*
 * One cash register movement: the register (KasaID) and branch, date, type codes, document number,
 * amount with an optional foreign-currency amount and rate, and audit, soft-delete and linking
 * fields.
 */
namespace ZensaRo.Domain.Entities.Case;

public class KasaHareketleri
{
    /// <summary>
    /// Unlike most ids in these models, the key is a non-nullable Int32, so a new instance starts
    /// at 0 until a value is assigned.
    /// </summary>
    public Int32 KasaHareketleriID { get; set; }
    public int? SubeID { get; set; }
    public int? KasaID { get; set; }
    public DateTime? IslemTarihi { get; set; }
    public string? Tip { get; set; }
    /// <summary>
    /// HareketTipi holds a single char rather than a string.
    /// </summary>
    public char? HareketTipi { get; set; }
    public string? IslemTipi { get; set; }
    public string? BelgeNo { get; set; }
    public string? Aciklama { get; set; }
    public decimal? Tutar { get; set; }
    /// <summary>
    /// Dovizli marks a foreign-currency movement; DovizTutar, DovizID and Kur are separate stored
    /// values and are not computed from Tutar here.
    /// </summary>
    public bool? Dovizli { get; set; }
    public decimal? DovizTutar { get; set; }
    public int? DovizID { get; set; }
    public decimal? Kur { get; set; }
    public int? RaporKoduID { get; set; }
    public int? Plasiyer { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    public bool? Silindi { get; set; }
    public string? SilenKullanici { get; set; }
    public DateTime? SilinenTarih { get; set; }
    public int? UstID { get; set; }
    public string? GuidID { get; set; }
    public string? RefNo { get; set; }
    public bool? Devir { get; set; }
    public string? Baglanti { get; set; }
    public string? QKod { get; set; }
}
