/*
 * Two bank account row shapes that share nullable id, bank, branch, IBAN, account number and SWIFT
 * fields. CariBankaHesaplari adds CariKodu and CariIsim, while CariBankaHesaplariV2 adds DovizKod
 * instead.
 */
namespace ZensaRo.Application.Models.Customer.Entity;

public class CariBankaHesaplari
{
    public int? CariBankaHesaplariID { get; set; }
    public int? CariID { get; set; }
    public string? BankaAdi { get; set; }
    public string? SubeAdi { get; set; }
    public string? IbanNo { get; set; }
    public string? HesapNumarasi { get; set; }
    public string? SwiftKodu { get; set; }
    /// <summary>
    /// DovizID is a number only here; the V2 shape carries the matching code text as well.
    /// </summary>
    public int? DovizID { get; set; }
    public string? CariKodu { get; set; }
    public string? CariIsim { get; set; }
}

public class CariBankaHesaplariV2
{
    public int? CariBankaHesaplariID { get; set; }
    public int? CariID { get; set; }
    public string? BankaAdi { get; set; }
    public string? SubeAdi { get; set; }
    public string? IbanNo { get; set; }
    public string? HesapNumarasi { get; set; }
    public string? SwiftKodu { get; set; }
    public int? DovizID { get; set; }
    public string? DovizKod { get; set; }
}
