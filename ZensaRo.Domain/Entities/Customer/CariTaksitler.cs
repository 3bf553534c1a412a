/*
 * Holds one instalment-plan row tied to an invoice and a customer. Unlike Cariler it does not
 * derive from Entity, and its Silindi is a bool?, so null, false and true are three distinct
 * states.
 */
using System;

namespace ZensaRo.Domain.Entities.Customer;

public class CariTaksitler
{
    public int Id { get; set; }

    public int? FaturaID { get; set; }

    public int? CariID { get; set; }

    public string? BelgeNo { get; set; }

    public DateTime? TaksitBaslamaTarihi { get; set; }

    public string? KayitYapanKullanici { get; set; }

    public DateTime? KayitTarihi { get; set; }

    public string? SilenKullanici { get; set; }

    public DateTime? SilinenTarih { get; set; }

    public bool? Silindi { get; set; }

    public string? Tip { get; set; }

    /// <summary>
    /// BaglantiID is a string here but an int? on StokHareketleriExtre.
    /// </summary>
    public string? BaglantiID { get; set; }

    public bool? Yapilandirma { get; set; }

    public string? DuzenlemeYapanKullanici { get; set; }

    public DateTime? DuzenlemeTarihi { get; set; }

    public int? KefilID { get; set; }

    public int? UstID { get; set; }
}
