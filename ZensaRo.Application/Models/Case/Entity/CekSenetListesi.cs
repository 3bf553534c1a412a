/*
 * Holds one flattened row of the cheque and note list. It combines the document, its customer
 * (CariID, CariKod, CariIsim), bank and location details, due and payment dates, and endorsement
 * data. CheckBillListDto holds the same thirty-four properties in the same order and types, and
 * its trailing comments pair each English name with the name used here.
 */
using System;

namespace ZensaRo.Application.Models.Case.Entity;

public class CekSenetListesi
{
    public long? Sira { get; set; }
    public int? ID { get; set; }

    public string IslemTuru { get; set; }
    /// <summary>
    /// TakipNo is an int? here and in CheckBillListDto, while CheckBillDto keeps TrackingNumber as
    /// a string.
    /// </summary>
    public int? TakipNo { get; set; }
    public string BordroNo { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public int? CariID { get; set; }
    public string CariKod { get; set; }
    public string CariIsim { get; set; }
    public bool? CariyeIslensin { get; set; }
    public string Tipi { get; set; }
    public string AC { get; set; }
    public string AsilBorclu { get; set; }
    public string CiroEden { get; set; }
    public DateTime? VadeTarihi { get; set; }
    public DateTime? OdemeTarihi { get; set; }
    public decimal? Tutar { get; set; }
    public string HesapNo { get; set; }
    public string IbanNo { get; set; }
    public string Banka { get; set; }
    public string Sube { get; set; }
    public string Il { get; set; }
    public string Ilce { get; set; }
    public string SeriNo { get; set; }
    public string Aciklama1 { get; set; }
    public string Aciklama2 { get; set; }
    /// <summary>
    /// VadeGunu and KalanGun are int?, so a row without them reads null rather than zero.
    /// </summary>
    public int? VadeGunu { get; set; }
    public int? KalanGun { get; set; }
    public string CiroEdilen { get; set; }
    public DateTime? IslemTarihi { get; set; }
    public string CiroEdilenBordroNo { get; set; }
    public int? OrtalamaValor { get; set; }
    public decimal? OdenenTutar { get; set; }
    public string TaksitBaglanti { get; set; }
}
