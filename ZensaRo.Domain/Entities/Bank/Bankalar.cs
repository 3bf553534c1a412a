/*
 * Bank master record with branch, name, web site, and audit and soft-delete fields; unlike the
 * other models here, it derives from Entity.
 */
using ZensaRo.Domain.Abstractions;

namespace ZensaRo.Domain.Entities.Bank;

public class Bankalar:Entity
{
    public int? ID { get; set; }
    public int? SubeID { get; set; }
    public string? BankaAdi { get; set; }
    public string? WebSitesi { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    /// <summary>
    /// Non-nullable, so Silindi defaults to false on a new instance.
    /// </summary>
    public Boolean Silindi { get; set; }
    public DateTime? SilinenTarih { get; set; }
    public string? SilenKullanici { get; set; }
}
