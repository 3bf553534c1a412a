/*
 * One stock movement row of the StokHareketleri table with the columns the reports read.
 */
namespace ZensaRo.Domain.Entities.Stock;

/// <summary>
/// Every property is nullable, and the class has no id of the movement row itself, only StokID and
/// UstID.
/// </summary>
public class StokHareketleri
{
    public int? StokID { get; set; }
    public int? UstID { get; set; }
    public string? Tip { get; set; }
    public string? GC { get; set; }
    public string? StokIsim { get; set; }
    public string? Birim { get; set; }
    public DateTime? IslemTarihi { get; set; }
    public decimal? Miktar { get; set; }
    public decimal? TemelMiktar { get; set; }
    public decimal? Fiyat { get; set; }
    public decimal? Tutar { get; set; }
    public decimal? Iskonto1 { get; set; }
    public decimal? IndirimliTutar { get; set; }
    public decimal? IndirimTutari { get; set; }
    public decimal? KdvliIndirimliTutar { get; set; }
    /// <summary>
    /// Islenmis and Silindi are bool?, so a NULL column loads as null, which a test like == true
    /// counts as false.
    /// </summary>
    public bool? Islenmis { get; set; }
    public bool? Silindi { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string? KayitYapanKullanici { get; set; }
}
