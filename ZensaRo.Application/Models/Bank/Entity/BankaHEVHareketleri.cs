/*
 * One transfer (havale/EFT) row of p_BankaHEVHareketleri with both sides of the movement.
 */
namespace ZensaRo.Application.Models.Bank.Entity;

/// <summary>
/// Each row carries two sides. HesapID, HesapKodu, HesapAdi, Sube and Banka describe the row's
/// account. Banka2, Sube2, IslemKodu, IslemHesapNo and IslemIBAN describe the other side.
/// </summary>
public class BankaHEVHareketleri
{
    public string Guid { get; set; }
    public int? HesapID { get; set; }
    public string HesapKodu { get; set; }
    public string HesapAdi { get; set; }
    public string Sube { get; set; }
    public string Banka { get; set; }
    public DateTime? IslemTarihi { get; set; }
    public string BelgeNo { get; set; }
    public string IslemTipi { get; set; }
    /// <summary>
    /// GC is text, not a flag. Tutar and IslemMasrafi are separate nullable decimals, so the fee is
    /// never folded into the amount here.
    /// </summary>
    public string GC { get; set; }
    public decimal? Tutar { get; set; }
    public decimal? IslemMasrafi { get; set; }
    public string RaporKodu1 { get; set; }
    public string Aciklama { get; set; }
    public string Aciklama2 { get; set; }
    public string Banka2 { get; set; }
    public string Sube2 { get; set; }
    public string IslemKodu { get; set; }
    public string IslemHesapNo { get; set; }
    public string IslemIBAN { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string KayitYapanKullanici { get; set; }
}
