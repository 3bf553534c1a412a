/*
 * Holds the license role names as string constants, one per module. Each value is spelled exactly
 * like its field, so the identifier and the runtime text are the same.
 */
namespace ZensaRo.Application.Constants;

/// <summary>
/// Lisans rol sabitleri
/// </summary>
public static class LicenseRole
{
    /// <summary>
    /// These are const, so their values are copied into every calling assembly at compile time.
    /// Changing a value means rebuilding those callers, and any stored or compared role text must
    /// change with it.
    /// </summary>
    public const string Stok = "Stok";
    public const string Sayim = "Sayim";
    public const string Etiket = "Etiket";
    public const string Seri = "Seri";
    public const string Depo = "Depo";
    public const string Cari = "Cari";
    public const string Kasa = "Kasa";
    public const string Fatura = "Fatura";
    public const string Irsaliye = "Irsaliye";
    public const string Hizmet = "Hizmet";
    public const string CekSenet = "CekSenet";
    public const string Banka = "Banka";
    public const string Doviz = "Doviz";
    public const string HizliSatis = "HizliSatis";
    public const string Restaurant = "Restaurant";
    public const string Servis = "Servis";
    public const string Siparis = "Siparis";
    public const string TalepTeklif = "TalepTeklif";
    public const string YazarKasa = "YazarKasa";
    public const string Uretim = "Uretim";
    public const string YemekSepeti = "YemekSepeti";
    public const string GetirYemek = "GetirYemek";
    public const string TrendyolYemek = "TrendyolYemek";
    public const string RenkBeden = "RenkBeden";
    public const string Taksit = "Taksit";
    public const string RestaurantPDA = "RestaurantPDA";
    public const string EFatura = "EFatura";
    public const string EFaturaIceriAktarma = "EFaturaIceriAktarma";
    public const string EAdisyon = "EAdisyon";
    public const string MobilRaporlama = "MobilRaporlama";
}
