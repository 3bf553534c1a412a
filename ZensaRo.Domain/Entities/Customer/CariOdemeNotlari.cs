/*
 * Holds one payment note for a customer, linked by CariID; every field is nullable except Silindi,
 * a plain bool that starts as false.
 */
using System;
using ZensaRo.Domain.Abstractions;

namespace ZensaRo.Domain.Entities.Customer;

public class CariOdemeNotlari : Entity
{
    public int? ID { get; set; }

    public int? CariID { get; set; }

    public decimal? OdemeTutari { get; set; }

    public DateTime? TahattutEdilenOdemeTarihi { get; set; }

    public DateTime? KayitTarihi { get; set; }

    public string? KayitEdenKullanici { get; set; }

    public bool Silindi { get; set; }

    public string? OdemeNotu { get; set; }

    public DateTime? IslemTarihi { get; set; }
}
