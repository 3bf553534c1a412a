/*
 * Fills the receiver tax number and alias for ClientInvoice/Create from the invoice's own UBL when
 * the caller left them blank. Parse reads three values: ProfileID, the EndpointID under
 * AccountingCustomerParty/Party, and the first PartyIdentification ID with a VKN or TCKN schemeID.
 * All of them are matched by local name, ignoring case. Unparseable XML gives empty results
 * instead of an error. ApplyFromUblIfMissing then overwrites only blank ref arguments and applies
 * the e-archive default alias. For any other profile it normalizes the alias to urn:mail: form.
 */
using System.Xml.Linq;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

/// <summary>
/// <c>ClientInvoice/Create</c>: alanlar <c>receiver_vkn</c> / <c>receiver_alias</c>.
/// Hepsi opsiyonel; eksikse UBL XML icindeki AccountingCustomerParty'den cikarilir.
/// </summary>
internal static class EdmUblReceiverResolver
{
    public static void ApplyFromUblIfMissing(
        string ublXml,
        ref string receiverVkn,
        ref string receiverAlias)
    {
        // With unparseable XML the profile is empty, so the invoice is treated as non-e-archive. A
        // blank alias then ends up as an empty string.
        var (profile, vkn, alias) = Parse(ublXml);
        var isEArsiv = IsEArsivProfile(profile);
        // A VKN supplied by the caller is never replaced, even when the XML holds a different one.
        if (string.IsNullOrWhiteSpace(receiverVkn) && !string.IsNullOrWhiteSpace(vkn))
            receiverVkn = vkn;
        // E-Arsiv icin alias bos kalirsa "defaultpk" kullanilir.
        // e-Fatura alias'i urn:mail: bicimine normalize edilir.
        if (string.IsNullOrWhiteSpace(receiverAlias))
        {
            receiverAlias = (alias ?? string.Empty).Trim();
            if (isEArsiv && string.IsNullOrWhiteSpace(receiverAlias))
                receiverAlias = "defaultpk";
        }

        // This also applies to aliases the caller supplied, so an explicit 'a@b' becomes
        // 'urn:mail:a@b'.
        if (!isEArsiv && !string.IsNullOrWhiteSpace(receiverAlias))
            receiverAlias = NormalizeEfaturaReceiverAlias(receiverAlias);
    }

    private static bool IsEArsivProfile(string profileId)
    {
        // Parse returns an empty string rather than null for a missing profile, so Trim is safe
        // here.
        var p = profileId.Trim();
        return string.Equals(p, "EARSIVFATURA", StringComparison.OrdinalIgnoreCase)
               || string.Equals(p, "EARSIV", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// 'urn:nmail:x@y' becomes 'urn:mail:x@y', and any other urn: value such as 'urn:foo' is kept.
    /// A bare 'x@y' gets the 'urn:mail:' prefix. Prefix tests ignore case, so 'URN:MAIL:x' comes
    /// back as written.
    /// </summary>
    private static string NormalizeEfaturaReceiverAlias(string alias)
    {
        var t = alias.Trim();
        if (t.Length == 0) return t;
        if (t.StartsWith("urn:mail:", StringComparison.OrdinalIgnoreCase)) return t;
        if (t.StartsWith("urn:nmail:", StringComparison.OrdinalIgnoreCase))
            return "urn:mail:" + t["urn:nmail:".Length..];
        if (t.StartsWith("urn:", StringComparison.OrdinalIgnoreCase)) return t;
        return "urn:mail:" + t;
    }

    private static (string Profile, string Vkn, string? Alias) Parse(string ublXml)
    {
        XDocument doc;
        try
        {
            doc = XDocument.Parse(ublXml, LoadOptions.PreserveWhitespace);
        }
        catch (System.Xml.XmlException)
        {
            return (string.Empty, string.Empty, null);
        }

        var profile = doc.Descendants()
            .FirstOrDefault(e => string.Equals(e.Name.LocalName, "ProfileID", StringComparison.OrdinalIgnoreCase))
            ?.Value?.Trim() ?? string.Empty;

        var acp = doc.Descendants()
            .FirstOrDefault(e => string.Equals(e.Name.LocalName, "AccountingCustomerParty", StringComparison.OrdinalIgnoreCase));
        // Only a direct Party child of the first AccountingCustomerParty counts. Without one, no
        // tax number or alias is returned.
        var party = acp?.Elements()
            .FirstOrDefault(e => string.Equals(e.Name.LocalName, "Party", StringComparison.OrdinalIgnoreCase));
        if (party is null)
        {
            return (profile, string.Empty, null);
        }

        var alias = party.Elements()
            .FirstOrDefault(e => string.Equals(e.Name.LocalName, "EndpointID", StringComparison.OrdinalIgnoreCase))
            ?.Value?.Trim();

        // The search goes through descendants of Party in document order. vkn stays empty unless
        // some ID with a VKN or TCKN scheme has a non-blank value.
        string vkn = string.Empty;
        // Birden fazla PartyIdentification olabilir; VKN/TCKN olanini secmek icin gez:
        foreach (var pi in party.Descendants().Where(e => string.Equals(e.Name.LocalName, "PartyIdentification", StringComparison.OrdinalIgnoreCase)))
        {
            var id = pi.Elements().FirstOrDefault(e => string.Equals(e.Name.LocalName, "ID", StringComparison.OrdinalIgnoreCase));
            if (id is null)
                continue;
            // A missing schemeID gives null, which matches neither scheme, so that ID is skipped.
            var scheme = id.Attribute("schemeID")?.Value?.Trim();
            if (!string.Equals(scheme, "VKN", StringComparison.OrdinalIgnoreCase)
                && !string.Equals(scheme, "TCKN", StringComparison.OrdinalIgnoreCase))
                continue;
            var v = id.Value?.Trim();
            if (!string.IsNullOrWhiteSpace(v))
            {
                // The first non-blank match wins, whether it is VKN or TCKN, and any later
                // identification is ignored.
                vkn = v;
                break;
            }
        }

        // The alias is null when Party has no EndpointID, and ApplyFromUblIfMissing treats that
        // the same as empty.
        return (profile, vkn, alias);
    }
}
