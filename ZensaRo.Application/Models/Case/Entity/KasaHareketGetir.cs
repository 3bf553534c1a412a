/*
 * A read shape for a cash movement that adds PlasiyerKod, HesapKodu and HesapID to the movement
 * fields. GetCaseTransactionDto matches its twenty-three properties in order and type.
 */
using Microsoft.EntityFrameworkCore;
using System;

namespace ZensaRo.Application.Models.Case.Entity;

public class KasaHareketGetir
{
    public int? KasaHareketleriID { get; set; }
    public string Tip { get; set; }
    public string KasaIsim { get; set; }
    public DateTime? IslemTarihi { get; set; }
    public string BelgeNo { get; set; }
    public string Aciklama { get; set; }
    public decimal? Tutar { get; set; }
    public bool? Dovizli { get; set; }
    public string DovizKod { get; set; }
    public decimal? DovizTutar { get; set; }
    public int? RaporKoduID { get; set; }
    public string RaporKodu { get; set; }    
    public DateTime? KayitTarihi { get; set; }
    public string KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string DuzenlemeYapanKullanici { get; set; }
    /// <summary>
    /// HareketTipi is a string here but a char? in KasaHareket, and RaporKoduID is int? here but
    /// decimal? there, so copying between the two classes needs conversions.
    /// </summary>
    public string HareketTipi { get; set; }    
    public string PlasiyerKod { get; set; }    
    public string IslemTipi { get; set; }
    public int? UstID { get; set; }

    public string HesapKodu { get; set; }
    public int? HesapID { get; set; }

    public string  RefNo { get; set; }
}
