/*
 * One row of p_BankaHesaplariGetir_Full: account with its bank and branch names.
 */
namespace ZensaRo.Application.Models.Bank.Entity;

public class BankaHesaplariFull
{
    public int? ID { get; set; }
    public string BankaAdi { get; set; }
    public string SubeAdi { get; set; }
    public string HesapKodu { get; set; }
    public string HesapNo { get; set; }
    public string IBAN { get; set; }
    public string HesapAdi { get; set; }
    public string DovizTipi { get; set; }
}
