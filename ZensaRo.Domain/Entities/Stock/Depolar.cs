/*
 * One warehouse of the Depolar table.
 */
namespace ZensaRo.Domain.Entities.Stock;

/// <summary>
/// Every property but DepoID is nullable, so a row whose columns hold NULL loads as it is. Code
/// that reads a bool? flag such as Kilitli or Aktif has to decide what null means, because a test
/// like Kilitli == true treats null as false.
/// </summary>
public class Depolar
{
    public int DepoID { get; set; }
    public int? SubeID { get; set; }
    public bool? Aktif { get; set; }
    /// <summary>
    /// DepoKod is a number of its own, apart from DepoID, and it can be null.
    /// </summary>
    public int? DepoKod { get; set; }
    public string? DepoIsim { get; set; }
    public string? DepoSorumlusu { get; set; }
    public string? DepoTelefon { get; set; }
    public string? DepoFiyatTipi { get; set; }
    public bool? Kilitli { get; set; }
    public bool? EksiBakiyeUyarisiVerilsin { get; set; }
    public bool? EksiBakiyedeIslemiDurdur { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    public bool? Silindi { get; set; }
    public string? SilenKullanici { get; set; }
    public DateTime? SilinenTarih { get; set; }
    public string? YetkiliKullanici { get; set; }
}
