/*
 * Builds the UBL-TR XML of a stored invoice: the header from Fatura, the lines from
 * p_EFatura_BeklemedeOlanFaturaKalemGetir, the supplier from p_EFaturaFirmaBilgileriGetir and, for
 * an invoice with no GIB number yet, the number from the GIB counter (p_GibFaturaSayaciGetir:
 * series + year + 9-digit sequence, with the counter's XSLT embedded). The send handler keeps the
 * returned context to record the result and move the counter.
 */
using System.Globalization;
using System.Text;
using System.Xml.Linq;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Persistence;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

/// <summary>p_EFaturaFirmaBilgileriGetir parametresizdir.</summary>
public class GetEFaturaBilgileriSpInputModel
{
}

/// <summary>
/// Result of BuildAsync: the ID written into the XML, the UUID, the XML and its UTF-8 Base64 form,
/// and the context the send step uses to record the outcome.
/// </summary>
internal sealed record EdmDatabasePayload(string InvoiceId, string InvoiceUuid, string UblXml, string UblXmlBase64, DbSendPersistenceContext SendPersistenceContext);

internal static class EdmInvoiceDatabasePayloadBuilder
{
    private static readonly XNamespace Inv = "urn:oasis:names:specification:ubl:schema:xsd:Invoice-2";
    private static readonly XNamespace Cac = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2";
    private static readonly XNamespace Cbc = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2";

    /// <summary>
    /// A blank counterType falls back to the invoice's GibBelgeTipi, and a blank counterYear to the
    /// issue date's year. gibSeri matters only when a new number must be assigned.
    /// </summary>
    public static async Task<EdmDatabasePayload> BuildAsync(AppDbContext db, IStoredProcedureRepository sp, string invoiceNo, string? counterType, string? counterYear, string? gibSeri, CancellationToken cancellationToken)
    {
        // A null Silindi counts as not deleted. If several live rows share the number, the one
        // with the highest FaturaID is used.
        var fatura = await db.Fatura.AsNoTracking()
            .Where(x => x.FaturaNo == invoiceNo && (x.Silindi ?? 0) == 0)
            .OrderByDescending(x => x.FaturaID)
            .FirstOrDefaultAsync(cancellationToken)
            ?? throw new InvalidOperationException($"Fatura bulunamadi: FaturaNo='{invoiceNo}'.");

        // Falls back to today at midnight, so the IssueTime fallback is then 00:00:00.
        var issueDate = fatura.FaturaTarihi ?? DateTime.Today;
        var year = string.IsNullOrWhiteSpace(counterYear) ? issueDate.Year.ToString(CultureInfo.InvariantCulture) : counterYear.Trim();
        var seri = (gibSeri ?? string.Empty).Trim();
        // An existing GIB number is reused as the ID, so building the same invoice again keeps it.
        // The original value also goes into the persistence context.
        var previousGibBelgeNo = (fatura.GibBelgeNo ?? string.Empty).Trim();
        var invoiceId = previousGibBelgeNo;
        string? xslt = null;

        var counters = Rows(await sp.ExecuteQueryDynamicAsync<Dictionary<string, object>>("p_GibFaturaSayaciGetir",
            new { SayacTipi = string.IsNullOrWhiteSpace(counterType) ? (fatura.GibBelgeTipi ?? string.Empty).Trim() : counterType.Trim(), Yil = year }), "p_GibFaturaSayaciGetir");
        // Matches Seri case-insensitively. counter may stay null; Text then yields empty strings,
        // so no XSLT reference is added and the sequence starts at 1.
        var counter = counters.FirstOrDefault(r => string.Equals(Text(r, "Seri"), seri, StringComparison.OrdinalIgnoreCase));
        if (counter is not null)
            xslt = Text(counter, "xslt");

        if (string.IsNullOrWhiteSpace(invoiceId))
        {
            // Checked only when a new number is needed.
            if (seri.Length != 3)
                throw new InvalidOperationException($"GIB serisi 3 karakter olmalidir: '{seri}'.");
            // The counter holds the next sequence (or a whole number whose last 9 digits are it).
            var digits = new string(Text(counter, "Deger", "FaturaNo").Where(char.IsAsciiDigit).ToArray());
            // Keeps only ASCII digits and, when more than nine remain, only the last nine, so the
            // value always fits a long. '000000042' gives 42, '1234567890123' gives 567890123, and
            // no digits gives 1.
            var next = digits.Length == 0 ? 1 : long.Parse(digits.Length > 9 ? digits[^9..] : digits, CultureInfo.InvariantCulture);
            // Zero is raised to 1 and the number is padded to nine digits: series 'ABC' and next
            // 42 give 'ABC', then the year, then '000000042'.
            invoiceId = $"{seri}{year}{Math.Max(next, 1):D9}";
        }

        // An existing ETTN keeps the UUID stable. Otherwise a fresh upper-case GUID is made, and
        // this method does not write it back to Fatura.
        var uuid = string.IsNullOrWhiteSpace(fatura.ETTN) ? Guid.NewGuid().ToString().ToUpperInvariant() : fatura.ETTN.Trim();
        var company = Rows(await sp.ExecuteQueryDynamicAsync<Dictionary<string, object>>("p_EFaturaFirmaBilgileriGetir", new GetEFaturaBilgileriSpInputModel()), "p_EFaturaFirmaBilgileriGetir").FirstOrDefault()
            ?? throw new InvalidOperationException("E-Donusum firma bilgileri bulunamadi (p_EFaturaFirmaBilgileriGetir).");
        var lines = Rows(await sp.ExecuteQueryDynamicAsync<Dictionary<string, object>>("p_EFatura_BeklemedeOlanFaturaKalemGetir", new { FaturaID = fatura.FaturaID }), "p_EFatura_BeklemedeOlanFaturaKalemGetir");
        if (lines.Count == 0)
            throw new InvalidOperationException($"Fatura kalemi bulunamadi: FaturaID='{fatura.FaturaID}'.");

        var tip = (fatura.GibBelgeTipi ?? string.Empty).Trim().ToUpperInvariant();
        // 'EArşiv' upper-cases to 'EARŞIV', which contains 'AR' and 'ŞIV', giving EARSIVFATURA.
        // 'İhracat' upper-cases to 'İHRACAT', which matches 'HRACAT' without its first letter.
        // Anything else becomes TEMELFATURA.
        var profile = tip.Contains("AR") && (tip.Contains("SIV") || tip.Contains("ŞIV") || tip.Contains("ŞİV")) ? "EARSIVFATURA"
            : tip.Contains("HRACAT") ? "IHRACAT" : "TEMELFATURA";
        // Header elements follow UBL order. Null children, such as the XSLT reference when the
        // counter has none, are skipped, and each non-blank Aciklama value becomes a Note element.
        var root = new XElement(Inv + "Invoice",
            new XAttribute(XNamespace.Xmlns + "cac", Cac), new XAttribute(XNamespace.Xmlns + "cbc", Cbc),
            B("UBLVersionID", "2.1"), B("CustomizationID", "TR1.2"), B("ProfileID", profile), B("ID", invoiceId),
            B("CopyIndicator", "false"), B("UUID", uuid), B("IssueDate", issueDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)),
            B("IssueTime", (fatura.FaturaSaati ?? issueDate.TimeOfDay).ToString(@"hh\:mm\:ss", CultureInfo.InvariantCulture)),
            B("InvoiceTypeCode", string.IsNullOrWhiteSpace(fatura.GibBelgeTuru) ? "SATIS" : fatura.GibBelgeTuru.Trim()),
            new[] { fatura.Aciklama1, fatura.Aciklama2, fatura.Aciklama3 }.Where(n => !string.IsNullOrWhiteSpace(n)).Select(n => B("Note", n!)),
            B("DocumentCurrencyCode", "TRY"), B("LineCountNumeric", lines.Count.ToString(CultureInfo.InvariantCulture)),
            string.IsNullOrWhiteSpace(xslt) ? null : new XElement(Cac + "AdditionalDocumentReference", B("ID", uuid),
                B("IssueDate", issueDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)), B("DocumentType", "XSLT"),
                new XElement(Cac + "Attachment", new XElement(Cbc + "EmbeddedDocumentBinaryObject", new XAttribute("characterSetCode", "UTF-8"),
                    new XAttribute("encodingCode", "Base64"), new XAttribute("filename", Text(counter, "xsltDosyaAdi") is { Length: > 0 } f ? f : invoiceId + ".xslt"),
                    new XAttribute("mimeCode", "application/xml"), Convert.ToBase64String(Encoding.UTF8.GetBytes(xslt))))),
            new XElement(Cac + "AccountingSupplierParty", Party(Text(company, "VergiNo", "TcKimlikNo"), Text(company, "MailKutusu"), Text(company, "Unvan"),
                Text(company, "Adres"), Text(company, "Ilce"), Text(company, "Il"), Text(company, "Ulke"), Text(company, "VergiDairesi"), Text(company, "TelefonNo"))),
            new XElement(Cac + "AccountingCustomerParty", Party(fatura.CariVergiNumarasi, fatura.GibPostaKutusu, fatura.CariIsim, fatura.CariAdres,
                fatura.CariIlce, fatura.CariIl, fatura.CariUlke, fatura.CariVergiDairesi, fatura.CariTelefon)));

        var lineElements = new List<XElement>();
        // Per-rate accumulators keyed by VAT percent: Matrah sums line nets and Kdv sums line VAT.
        // They feed the invoice-level TaxTotal and the monetary totals.
        var taxes = new Dictionary<decimal, (decimal Matrah, decimal Kdv)>();
        foreach (var line in lines)
        {
            var rate = Number(line, "Kdv", "KdvOrani");
            var net = Number(line, "IndirimliTutar", "Tutar");
            // A missing or DBNull KdvTutari is recomputed as net × rate / 100, using .NET's
            // default to-even rounding. Net 100 at rate 20 gives 20.00, and 12.345 would round to
            // 12.34.
            var vat = Raw(line, "KdvTutari") is null ? Math.Round(net * rate / 100m, 2) : Number(line, "KdvTutari");
            // Two lines at rate 20 with nets 100 and 50 and VAT 20 and 10 leave taxes[20] = (150,
            // 30).
            taxes[rate] = taxes.TryGetValue(rate, out var t) ? (t.Matrah + net, t.Kdv + vat) : (net, vat);
            var discount = Number(line, "IndirimTutari");
            // Line IDs count from 1, using the list size before the add. AllowanceCharge is
            // omitted for a zero discount, and each line gets its own one-rate TaxTotal.
            lineElements.Add(new XElement(Cac + "InvoiceLine", B("ID", (lineElements.Count + 1).ToString(CultureInfo.InvariantCulture)),
                new XElement(Cbc + "InvoicedQuantity", new XAttribute("unitCode", UnitCode(Text(line, "Birim"))), Amount(Number(line, "Miktar"))),
                Money("LineExtensionAmount", net),
                discount == 0 ? null : new XElement(Cac + "AllowanceCharge", B("ChargeIndicator", "false"), Money("Amount", discount)),
                TaxTotal(new Dictionary<decimal, (decimal, decimal)> { [rate] = (net, vat) }),
                new XElement(Cac + "Item", B("Name", Text(line, "StokIsim", "StokAdi")), new XElement(Cac + "SellersItemIdentification", B("ID", Text(line, "StokKod", "StokKodu")))),
                new XElement(Cac + "Price", Money("PriceAmount", Number(line, "Fiyat", "BirimFiyat")))));
        }

        var lineTotal = taxes.Values.Sum(v => v.Matrah);
        var vatTotal = taxes.Values.Sum(v => v.Kdv);
        // Appends the tax total, the monetary totals and then the lines after the parties.
        // PayableAmount uses GenelToplam when present, otherwise the line total plus VAT.
        // AllowanceTotalAmount uses ToplamIskonto, or 0.
        root.Add(TaxTotal(taxes), new XElement(Cac + "LegalMonetaryTotal", Money("LineExtensionAmount", lineTotal), Money("TaxExclusiveAmount", lineTotal),
            Money("TaxInclusiveAmount", lineTotal + vatTotal), Money("AllowanceTotalAmount", fatura.ToplamIskonto ?? 0m),
            Money("PayableAmount", fatura.GenelToplam ?? lineTotal + vatTotal)), lineElements);

        // Writes the declaration, a newline, then the XML without indentation; the Base64 form
        // encodes exactly these UTF-8 bytes.
        var xml = new XDeclaration("1.0", "UTF-8", null) + Environment.NewLine + root.ToString(SaveOptions.DisableFormatting);
        // The context carries the series only when this call assigned a new number, and an empty
        // string when the invoice already had one. A null FaturaID becomes 0.
        return new EdmDatabasePayload(invoiceId, uuid, xml, Convert.ToBase64String(Encoding.UTF8.GetBytes(xml)),
            new DbSendPersistenceContext(invoiceNo, fatura.FaturaID ?? 0, previousGibBelgeNo, string.IsNullOrWhiteSpace(previousGibBelgeNo) ? seri : string.Empty, year, fatura.FaturaTarihi));
    }

    /// <summary>
    /// A failed procedure result throws with the procedure name and its error message; a successful
    /// one is materialised into a list.
    /// </summary>
    private static List<Dictionary<string, object>> Rows(StoredProcedureResult<Dictionary<string, object>> result, string procedureName)
        => result.IsSuccess ? result.Data.ToList() : throw new InvalidOperationException($"{procedureName} basarisiz: {result.ErrorMessage}");

    private static XElement B(string name, string value) => new(Cbc + name, value);

    private static XElement Money(string name, decimal value) => new(Cbc + name, new XAttribute("currencyID", "TRY"), Amount(value));

    /// <summary>
    /// Rounds to two places (to-even) and formats with invariant culture and no group separators:
    /// 1234.5 gives '1234.50'.
    /// </summary>
    private static string Amount(decimal value) => Math.Round(value, 2).ToString("0.00", CultureInfo.InvariantCulture);

    /// <summary>
    /// The outer TaxAmount sums all rates, and each rate gets its own TaxSubtotal. Percent drops
    /// trailing zeros, so 20.00 prints as '20' and 0.5 as '0.5'.
    /// </summary>
    private static XElement TaxTotal(Dictionary<decimal, (decimal Matrah, decimal Kdv)> taxes)
        => new(Cac + "TaxTotal", Money("TaxAmount", taxes.Values.Sum(v => v.Kdv)), taxes.Select(t => new XElement(Cac + "TaxSubtotal",
            Money("TaxableAmount", t.Value.Matrah), Money("TaxAmount", t.Value.Kdv), B("Percent", t.Key.ToString("0.##", CultureInfo.InvariantCulture)),
            new XElement(Cac + "TaxCategory", new XElement(Cac + "TaxScheme", B("Name", "KDV"), B("TaxTypeCode", "0015"))))));

    private static XElement Party(string? vkn, string? alias, string? name, string? address, string? district, string? city, string? country, string? taxOffice, string? phone)
    {
        // An 11-character identifier is tagged TCKN; any other length, including empty, is tagged
        // VKN. EndpointID is omitted when alias is blank and Contact when phone is blank, and a
        // blank country becomes 'Türkiye'.
        var id = (vkn ?? string.Empty).Trim();
        return new XElement(Cac + "Party",
            string.IsNullOrWhiteSpace(alias) ? null : B("EndpointID", alias.Trim()),
            new XElement(Cac + "PartyIdentification", new XElement(Cbc + "ID", new XAttribute("schemeID", id.Length == 11 ? "TCKN" : "VKN"), id)),
            new XElement(Cac + "PartyName", B("Name", name ?? string.Empty)),
            new XElement(Cac + "PostalAddress", B("StreetName", address ?? string.Empty), B("CitySubdivisionName", district ?? string.Empty),
                B("CityName", city ?? string.Empty), new XElement(Cac + "Country", B("Name", string.IsNullOrWhiteSpace(country) ? "Türkiye" : country))),
            new XElement(Cac + "PartyTaxScheme", new XElement(Cac + "TaxScheme", B("Name", taxOffice ?? string.Empty))),
            string.IsNullOrWhiteSpace(phone) ? null : new XElement(Cac + "Contact", B("Telephone", phone)));
    }

    /// <summary>
    /// Matches after trimming and invariant upper-casing, so ' kg' maps to KGM. Unknown and empty
    /// units fall back to C62.
    /// </summary>
    private static string UnitCode(string unit) => unit.Trim().ToUpperInvariant() switch
    {
        "KG" or "KILO" => "KGM",
        "GR" or "GRAM" => "GRM",
        "LT" or "LITRE" => "LTR",
        "M" or "METRE" => "MTR",
        "M2" => "MTK",
        "M3" => "MTQ",
        "KOLI" or "KOLİ" => "BX",
        "PAKET" => "PA",
        _ => "C62"
    };

    /// <summary>
    /// Looks a key up case-insensitively. A missing key (default pair), a DBNull value and a null
    /// row all yield null.
    /// </summary>
    private static object? Raw(Dictionary<string, object>? row, string key)
        => row?.FirstOrDefault(p => p.Key.Equals(key, StringComparison.OrdinalIgnoreCase)).Value is { } v and not DBNull ? v : null;

    /// <summary>
    /// Tries the keys in order and returns the first non-blank trimmed text, or an empty string; it
    /// never returns null.
    /// </summary>
    private static string Text(Dictionary<string, object>? row, params string[] keys)
        => keys.Select(k => Raw(row, k)?.ToString()?.Trim()).FirstOrDefault(v => !string.IsNullOrWhiteSpace(v)) ?? string.Empty;

    /// <summary>
    /// Uses the first key with a non-null value, converted with invariant culture. If that value is
    /// not IConvertible, or no key has a value, the result is 0.
    /// </summary>
    private static decimal Number(Dictionary<string, object> row, params string[] keys)
        => keys.Select(k => Raw(row, k)).FirstOrDefault(v => v is not null) is IConvertible c ? c.ToDecimal(CultureInfo.InvariantCulture) : 0m;
}
