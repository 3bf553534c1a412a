/*
 * Rows of p_Kullanicilar (KayitliKullanici) and p_fat_Kullanicilar (KayitliKullaniciFat).
 */
namespace ZensaRo.Application.Models.User.Entity;

/// <summary>
/// Both classes hold the same two nullable strings but are separate types, so neither can stand in
/// for the other without copying.
/// </summary>
public class KayitliKullanici
{
    public string? Isim { get; set; }
    public string? KullaniciAdi { get; set; }
}

public class KayitliKullaniciFat
{
    public string? Isim { get; set; }
    public string? KullaniciAdi { get; set; }
}
