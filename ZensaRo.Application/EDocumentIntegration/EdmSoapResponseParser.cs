/*
 * Reads SOAP response text without a schema. FirstLocalValue returns the trimmed text of the first
 * element, in document order, whose local name matches regardless of namespace, and
 * ResponseIndicatesAcceptedUuid treats any non-blank UUID as success. Blank or unparsable input
 * yields null instead of throwing.
 */
using System.Linq;
using System.Xml.Linq;

namespace ZensaRo.Application.EDocumentIntegration;

public static class EdmSoapResponseParser
{
    public static string? FirstLocalValue(string xml, string localName)
    {
        if (string.IsNullOrWhiteSpace(xml))
            return null;
        try
        {
            var doc = XDocument.Parse(xml);
            var el = doc.Descendants().FirstOrDefault(x => x.Name.LocalName == localName);
            return el?.Value?.Trim();
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Yanitta bos olmayan bir <c>UUID</c> degeri varsa kabul basarisini gosterir.
    /// </summary>
    public static bool ResponseIndicatesAcceptedUuid(string xml)
    {
        var uuid = FirstLocalValue(xml, "UUID");
        return !string.IsNullOrWhiteSpace(uuid);
    }
}
