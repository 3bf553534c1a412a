/*
 * Bank account shape whose text fields default to empty strings, not null; only DovizKodu starts
 * null.
 */
namespace ZensaRo.Application.Models.Customer.Entity;

public class CariBankaHesap
{
    /// <summary>
    /// Starts at -1, not null.
    /// </summary>
    public int? CariBankaHesapId { get; set; } = -1;
    public string BankaAdi { get; set; } = string.Empty;
    public string SubeAdi { get; set; } = string.Empty;
    public string IbanNumarasi { get; set; } = string.Empty;
    public string HesapNumarasi { get; set; } = string.Empty;
    public string SwiftKodu { get; set; } = string.Empty;
    public string? DovizKodu { get; set; }
}
