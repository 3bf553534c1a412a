/*
 * Extends DataSet with naming helpers. GetFieldDisplayName hides some fields by returning null and
 * otherwise passes the last path segment to ChangeNames, which inserts spaces between words.
 */
using System.Data;

namespace ZensaRo.Application.Models.PrintAndDesignSettings.Entity;

public class YKDataSet : DataSet
{
    /// <summary>
    /// Always returns the same fixed text, whatever tables the set holds.
    /// </summary>
    public string? GetDataSourceDisplayName()
    {
        return "Örnek Bilişim";
    }

    public string? GetFieldDisplayName(string[] fieldAccessors)
    {
        // Only the first path segment is checked here, and an empty array throws
        // IndexOutOfRangeException at this point.
        if (fieldAccessors[0].EndsWith("ID"))
        {
            return null;
        }

        if (fieldAccessors[0].StartsWith("FaturaStokBilgileri") ||
            fieldAccessors[0].StartsWith("StokBirimleri") ||
            fieldAccessors[0].StartsWith("StokFiyatlariAlis") ||
            fieldAccessors[0].StartsWith("StokFiyatlariSatis") ||
            fieldAccessors[0].StartsWith("StokTedarikci") ||
            fieldAccessors[0].StartsWith("StokBelge") ||
            fieldAccessors[0].StartsWith("CariFirmaCalisanlari") ||
            fieldAccessors[0].StartsWith("CariBankaHesaplari") ||
            fieldAccessors[0].StartsWith("KasaHareketleri") ||
            fieldAccessors[0].StartsWith("MasrafFisiStokBilgileri"))
        {
            return null;
        }

        // For the path Cariler then CariIsim, this takes CariIsim and returns Cari Isim.
        string displayName = fieldAccessors[fieldAccessors.Length - 1];
        return ChangeNames(displayName);
    }

    public string ChangeNames(string name)
    {
        string result = string.Empty;
        bool nextBig = false;

        foreach (char c in name)
        {
            if (char.IsUpper(c) && nextBig)
            {
                result += " " + c;
            }
            else
            {
                result += c;
            }

            // A space goes only where an uppercase letter directly follows a lowercase one, so
            // TCKimlikNo becomes TCKimlik No, and an empty name returns an empty string.
            nextBig = char.IsLower(c);
        }

        return result;
    }
}
