/*
 * A bank account row of p_BankaHesapBilgisi(_Kod): the account columns plus the bank and branch names.
 */
namespace ZensaRo.Application.Models.Bank.Entity;

public class BankaHesapBilgisi : BankaHesap
{
    public string SubeAdi { get; set; }
    public string BankaAdi { get; set; }
}
