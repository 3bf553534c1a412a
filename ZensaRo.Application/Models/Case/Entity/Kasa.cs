/*
 * Describes one cash desk: its branch, code, name, start date, DevirTutari figures, currency
 * settings, and audit and deletion fields. CaseDto repeats these twenty properties in the same
 * order and types.
 */
using System;

namespace ZensaRo.Application.Models.Case.Entity;

public class Kasa
{
    public int? KasaID { get; set; }
    public int? SubeID { get; set; }
    public bool? Aktif { get; set; }
    public string KasaKod { get; set; }
    public string KasaIsim { get; set; }
    public DateTime? BaslangicTarihi { get; set; }
    public decimal? DevirTutari { get; set; }
    public decimal? DevirTutariDovizli { get; set; }
    public decimal? Kur { get; set; }
    public bool? Dovizli { get; set; }
    public int? DovizID { get; set; }
    public string KayitYapanKullanici { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string DuzenlemeYapanKullanici { get; set; }
    /// <summary>
    /// Silindi is nullable here, so code that checks it must treat null separately from false.
    /// </summary>
    public bool? Silindi { get; set; }
    public string SilenKullanici { get; set; }
    public DateTime? SilinenTarih { get; set; }
    public string DovizKod { get; set; }
    public string YetkiliKullanici { get; set; }

}
