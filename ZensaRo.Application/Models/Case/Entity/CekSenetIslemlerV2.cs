/*
 * Holds one step in a cheque or note's transaction trail, linked by CekSenetID, IslemID and UstID,
 * with status, payroll number and audit fields. CheckNoteTransactionsV2 repeats its sixteen
 * properties in the same order and types.
 */
using System;

namespace ZensaRo.Application.Models.Case.Entity;

public class CekSenetIslemlerV2
{
    public int? ID { get; set; }
    public int? CekSenetID { get; set; }
    public string EvrakDurumu { get; set; }
    public int? IslemID { get; set; }
    public DateTime? IslemTarihi { get; set; }
    public string BordroNo { get; set; }
    public string Aciklama { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string DuzenlemeYapanKullanici { get; set; }
    /// <summary>
    /// Silindi is the only non-nullable flag, so an instance built without setting it reads false.
    /// </summary>
    public bool Silindi { get; set; }
    public string SilenKullanici { get; set; }
    public DateTime? SilinenTarih { get; set; }
    public int? UstID { get; set; }
    public string Baglanti { get; set; }
}
