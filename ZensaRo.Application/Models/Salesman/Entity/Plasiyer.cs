/*
 * Rows of p_Plasiyerler (Plasiyer, with the group code text) and p_PlasiyerKontrol (PlasiyerKontrol).
 */
namespace ZensaRo.Application.Models.Salesman.Entity;

/// <summary>
/// SalesmanControlDto has the same ten members, in the same order and with the same types, under
/// English names.
/// </summary>
public class PlasiyerKontrol
{
    public int PlasiyerID { get; set; }
    public int? SubeID { get; set; }
    public string? PlasiyerKod { get; set; }
    public string? PlasiyerIsim { get; set; }
    public int? GrupKoduID { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public decimal? KomisyonOrani { get; set; }
    public int? KomisyonSekli { get; set; }
    public byte[]? Resim { get; set; }
}

/// <summary>
/// As a subclass, a Plasiyer can be passed anywhere a PlasiyerKontrol is expected; it adds only
/// GrupKod.
/// </summary>
public class Plasiyer : PlasiyerKontrol
{
    public string? GrupKod { get; set; }
}
