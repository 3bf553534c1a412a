/*
 * Line detail shape with Miktar, Fiyat, Kdv and related amounts. Most fields are nullable, but
 * IndirimliTutar and IndirimTutari are plain decimals that start at 0, so unlike the others they
 * never read as missing.
 */
namespace ZensaRo.Application.Models.Customer.Entity;

public class CariDetay
{
    public int? UstID { get; set; }
    public int? Tip { get; set; }
    public string? StokIsim { get; set; }
    public decimal? Miktar { get; set; }
    public decimal? Fiyat { get; set; }
    public string? StokKodu { get; set; }
    public decimal? Kdv { get; set; }
    public string? Aciklama1 { get; set; }
    public string? Aciklama2 { get; set; }
    public string? Aciklama3 { get; set; }
    public string? Aciklama4 { get; set; }
    public bool? KdvDahil { get; set; }
    public decimal IndirimliTutar { get; set; }
    public decimal IndirimTutari { get; set; }
    public decimal? KdvTutari { get; set; }
    public decimal? KdvsizIndirimliBirimFiyat { get; set; }
}
