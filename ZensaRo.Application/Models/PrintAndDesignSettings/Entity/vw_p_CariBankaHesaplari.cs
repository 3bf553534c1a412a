/*
 * Represents one row of a customer bank account view; it shares CariID with vw_p_Cariler and keeps
 * DovizID as a raw identifier.
 */
namespace ZensaRo.Application.Models.PrintAndDesignSettings.Entity;

public class vw_p_CariBankaHesaplari
{
    public int? CariBankaHesaplariID { get; set; }
    public int? CariID { get; set; }
    public string? BankaAdi { get; set; }
    public string? SubeAdi { get; set; }
    public string? IbanNo { get; set; }
    public string? HesapNumarasi { get; set; }
    public string? SwiftKodu { get; set; }
    public int? DovizID { get; set; }
}
