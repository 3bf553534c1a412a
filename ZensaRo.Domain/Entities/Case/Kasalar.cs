/*
 * Master record of a cash register, with branch, active flag, code and name, opening date,
 * carried-over balance in local and foreign currency, currency settings, the authorised user and
 * audit fields.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Domain.Entities.Case;

/// <summary>
/// Table sets the mapped table name to Kasalar explicitly instead of leaving it to convention.
/// </summary>
[Table("Kasalar")]
public class Kasalar
{
    public int? KasaID { get; set; }
    public int? SubeID { get; set; }
    public bool? Aktif { get; set; }
    public string? KasaKod { get; set; }
    public string? KasaIsim { get; set; }
    public DateTime? BaslangicTarihi { get; set; }
    /// <summary>
    /// DevirTutari and DevirTutariDovizli are stored side by side, and neither is derived from the
    /// other through Kur here.
    /// </summary>
    public decimal? DevirTutari { get; set; }
    public decimal? DevirTutariDovizli { get; set; }
    public decimal? Kur { get; set; }
    public bool? Dovizli { get; set; }
    public int? DovizID { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    public bool? Silindi { get; set; }
    public string? SilenKullanici { get; set; }
    public DateTime? SilinenTarih { get; set; }
    public string? YetkiliKullanici { get; set; }
}
