/*
 * Holds one cash desk movement: its desk, type, date, document number, amount, currency, report
 * code, audit fields, parent link, GuidID and RefNo. CashTransactionDto lists the same twenty-six
 * properties in the same order and types, except that its CashMovementID is nullable.
 */
using Microsoft.EntityFrameworkCore;
using System;

namespace ZensaRo.Application.Models.Case.Entity;

public class KasaHareket
{
    /// <summary>
    /// KasaHareketleriID is non-nullable, so an unset instance holds 0 rather than null.
    /// </summary>
    public int KasaHareketleriID { get; set; }
    public int? KasaID { get; set; }

    public string KasaKod { get; set; }
    public string KasaIsim { get; set; }
    public bool? Aktif { get; set; }
    public string Tip { get; set; }
    public char? HareketTipi { get; set; }
    public DateTime? IslemTarihi { get; set; }
    public string BelgeNo { get; set; }
    public string Aciklama { get; set; }
    public decimal? Tutar { get; set; }
    public int? DovizID { get; set; }
    public string DovizKod { get; set; }
    public decimal? DovizTutar { get; set; }
    public bool? Dovizli { get; set; } 
    public decimal? RaporKoduID { get; set; }    
    public string RaporKodu { get; set; }
    public string RaporKoduIsmi { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string DuzenlemeYapanKullanici { get; set; }
    public string IslemTipi { get; set; }
    public int? UstID { get; set; }

    public string GuidID { get; set; }
    public string RefNo { get; set; }
}
