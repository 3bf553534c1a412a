/*
 * One saved print design as the p_Dizayn* procedures return it: name, code, content, default and
 * visibility flags, printer, copy count and audit fields.
 */
namespace ZensaRo.Application.Models.PrintAndDesignSettings.Entity;

public class Dizaynlar
{
    public int? ID { get; set; }
    public string? DizaynIsmi { get; set; }
    public string? DizaynKodu { get; set; }
    public string? Dizayn { get; set; }
    public bool? Varsayilan { get; set; }
    public bool? Gorunum { get; set; }
    public string? Yazici { get; set; }
    public int? KopyaSayisi { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    public int? Silindi { get; set; }
}
