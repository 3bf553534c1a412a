/*
 * Group code row that extends the GrupKodu shape with Tur, a record time, a creating user and
 * Aciklama1; every field is nullable.
 */
namespace ZensaRo.Application.Models.General.Entity;

public class GrupKodlari
{
    public int? GrupKodID { get; set; }
    public string? GrupKod { get; set; }
    public string? GrupIsim { get; set; }
    public string? Tur { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public string? Aciklama1 { get; set; }
}
