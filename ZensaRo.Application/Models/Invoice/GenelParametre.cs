/*
 * Stock-module settings read from p_StokParametreleri (ParametreAdi/Deger rows); decimal places default to 2.
 */
namespace ZensaRo.Application.Parameters;

/// <summary>
/// A property never set keeps its initializer: every bool is false, StokKodunuOtomatikVer is '\0',
/// and Varsayilan_OlcuBirimi and VarsayilanKdvOrani are empty strings rather than null.
/// </summary>
public class GenelParametre
{
    /// <summary>
    /// Held as text, so readers must parse it; nothing here checks that the value is numeric.
    /// </summary>
    public string Ondalik { get; set; } = "2";
    public string OndalikFiyat { get; set; } = "2";
    public string GenelToplamOndalik { get; set; } = "2";
    public char StokKodunuOtomatikVer { get; set; }
    public bool Varsayilan_EksiBakiyedeDurdur { get; set; }
    public bool Varsayilan_EksiBakiyeUyarisi { get; set; }
    public bool Varsayilan_LimitAsimindaDurdur { get; set; }
    public bool Varsayilan_LimitAsimindaUyar { get; set; }
    public string Varsayilan_OlcuBirimi { get; set; } = "";
    public bool BarkodKodunuOtomatikVer { get; set; }
    public bool SeriTakibi { get; set; }
    public string VarsayilanKdvOrani { get; set; } = "";
    public bool DepoKullan { get; set; }
}
