/*
 * Turns incoming invoice payloads into the two identifiers the e-document flow needs. Base64 text
 * is decoded as UTF-8, the XML is parsed, and it must have an Invoice root and contain no literal
 * '...'. The first ID and UUID elements in the tree are then returned. FromXml also re-encodes the
 * given XML to base64 alongside them, and FromBase64 decodes first and then runs the same parse.
 * Every failure becomes an InvalidOperationException naming the source field, with the original
 * exception kept as the inner one.
 */
using System.Text;
using System.Xml.Linq;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

/// <summary>UBL XML'den InvoiceId/InvoiceUuid cikarma ve base64 UBL alanlarini eslestirme.</summary>
internal static class EdmUblPayloadBuilder
{
    /// <summary>
    /// <c>ubl_xml_base64</c> alanini UTF-8 XML metnine cozer; icerik bos ya da base64 gecersizse
    /// net bir hata verir.
    /// </summary>
    public static string DecodeUblXmlBase64(string ublXmlBase64)
    {
        try
        {
            var raw = Convert.FromBase64String(ublXmlBase64);
            var text = Encoding.UTF8.GetString(raw).TrimStart('\uFEFF');
            // Empty base64 decodes to zero bytes and so to empty text. Empty input therefore fails
            // here, not in the FormatException catch.
            if (string.IsNullOrWhiteSpace(text))
                throw new InvalidOperationException("ubl_xml_base64 icerigi bos/cozulenemedi.");

            return text;
        }
        catch (FormatException ex)
        {
            throw new InvalidOperationException(
                "ubl_xml_base64 gecersiz. UTF-8 XML'in base64 halini gondermelisiniz.", ex);
        }
    }

    /// <summary>XML girildiginde InvoiceId/InvoiceUuid/ContentBase64 otomatik hesaplanir.</summary>
    public static (string InvoiceId, string InvoiceUuid, string ContentBase64) FromXml(string ublXml)
    {
        var ids = ParseUblXml(ublXml, "ubl_xml");
        // The base64 is built from the exact string passed in, not from the parsed document, so
        // its formatting is sent unchanged.
        var b64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(ublXml));
        return (ids.InvoiceId, ids.InvoiceUuid, b64);
    }

    /// <summary>DTO'da base64 kabul edilir; InvoiceId/InvoiceUuid icindeki UBL'den cikarilir.</summary>
    public static (string InvoiceId, string InvoiceUuid) FromBase64(string contentBase64)
        => ParseUblXml(DecodeBase64ToXml(contentBase64, "content_base64"), "content_base64");

    /// <summary>
    /// Unlike DecodeUblXmlBase64, this returns empty or blank text as it is. ParseUblXml then
    /// rejects that text as invalid XML.
    /// </summary>
    public static string DecodeBase64ToXml(string base64Value, string sourceName)
    {
        try
        {
            var raw = Convert.FromBase64String(base64Value);
            return Encoding.UTF8.GetString(raw).TrimStart('\uFEFF');
        }
        catch (FormatException ex)
        {
            throw new InvalidOperationException(
                $"{sourceName} gecersiz. Geçerli bir base64 UBL XML icerigi gondermelisiniz.", ex);
        }
    }

    private static (string InvoiceId, string InvoiceUuid) ParseUblXml(string ublXml, string sourceName)
    {
        XDocument doc;
        try
        {
            doc = XDocument.Parse(ublXml, LoadOptions.PreserveWhitespace);
        }
        catch (System.Xml.XmlException ex)
        {
            // The placeholder hint is added only when the parser message mentions the dot
            // character, in either of the two forms checked.
            var hint = ex.Message.Contains("0x2E", StringComparison.Ordinal)
                       || ex.Message.Contains("'.'", StringComparison.Ordinal)
                ? " Metinde `<Invoice ...>` gibi `...` placeholder kullanmayın; bu geçersiz XML üretir (nokta ile başlayan ad)."
                : string.Empty;
            throw new InvalidOperationException(
                $"{sourceName} icerigi gecerli XML degil: {ex.Message}{hint}", ex);
        }

        var root = doc.Root ?? throw new InvalidOperationException("UBL XML root bulunamadı.");
        // Only the local name is compared, and case is ignored, so any namespace or prefix on the
        // root is accepted.
        if (!string.Equals(root.Name.LocalName, "Invoice", StringComparison.OrdinalIgnoreCase))
            throw new InvalidOperationException($"UBL root 'Invoice' olmali, bulunan: '{root.Name.LocalName}'.");

        // This runs on the raw string after parsing succeeds, so three dots anywhere are rejected,
        // including inside element text or attributes.
        if (ublXml.Contains("...", StringComparison.Ordinal))
            throw new InvalidOperationException($"{sourceName} iceriginde '...' placeholder tespit edildi. Gercek UBL XML gonderilmelidir.");

        // The first element named exactly ID in document order wins, whatever its namespace. The
        // match is case-sensitive, unlike the lookups in EdmUblReceiverResolver.
        var documentNumber = doc.Descendants().FirstOrDefault(e => e.Name.LocalName == "ID")?.Value?.Trim() ?? string.Empty;
        var sourceDocumentId = doc.Descendants().FirstOrDefault(e => e.Name.LocalName == "UUID")?.Value?.Trim() ?? string.Empty;

        if (string.IsNullOrWhiteSpace(documentNumber))
            throw new InvalidOperationException($"{sourceName} icinde cbc:ID bulunamadi.");
        if (string.IsNullOrWhiteSpace(sourceDocumentId))
            throw new InvalidOperationException($"{sourceName} icinde cbc:UUID bulunamadi.");

        return (documentNumber, sourceDocumentId);
    }
}
