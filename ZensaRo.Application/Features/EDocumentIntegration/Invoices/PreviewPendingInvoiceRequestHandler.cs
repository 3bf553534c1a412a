/*
 * Builds a UBL preview of an invoice that has not been sent yet. It loads the invoice header if
 * the invoice is not deleted, refuses one already marked as sent, settles the document series, and
 * passes the invoice number, counter settings and series to EdmInvoiceDatabasePayloadBuilder,
 * copying its ids and XML into the response. When the caller gives no series, a default is looked
 * up by document type, first among the e-donusum rows of Parametreler and then in the first row
 * returned by p_EFaturaFirmaBilgileriGetir. Every failure, checked or thrown, comes back as a
 * failed Response instead of an exception.
 */
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

public class PreviewPendingInvoiceRequestHandler : IRequestHandler<PreviewPendingInvoiceRequest, Response<PreviewPendingInvoiceResponse>>
{
    private readonly AppDbContext _db;
    private readonly IStoredProcedureRepository _storedProcedureRepository;

    public PreviewPendingInvoiceRequestHandler(
        AppDbContext db,
        IStoredProcedureRepository storedProcedureRepository)
    {
        _db = db;
        _storedProcedureRepository = storedProcedureRepository;
    }

    public async Task<Response<PreviewPendingInvoiceResponse>> Handle(PreviewPendingInvoiceRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Ids of zero or below are rejected before any database work.
            if (request.FaturaId <= 0)
            {
                return Response<PreviewPendingInvoiceResponse>.Fail(new[] { "fatura_id gecerli bir deger olmalidir." });
            }

            // Only the four columns used below are read, untracked; a null Silindi counts as not
            // deleted, so rows with Silindi null or 0 qualify.
            var fatura = await _db.Fatura
                .AsNoTracking()
                .Where(x => x.FaturaID == request.FaturaId && (x.Silindi ?? 0) == 0)
                .Select(x => new
                {
                    x.FaturaID,
                    x.FaturaNo,
                    x.GibBelgeTipi,
                    x.GibGonderimDurumu
                })
                .FirstOrDefaultAsync(cancellationToken);

            // A blank invoice number is treated like a missing row, since that number is what the
            // payload builder is given.
            if (fatura == null || string.IsNullOrWhiteSpace(fatura.FaturaNo))
            {
                return Response<PreviewPendingInvoiceResponse>.Fail(new[] { $"Fatura bulunamadi: FaturaID={request.FaturaId}." });
            }

            // Only an explicit true blocks the preview; null and false both go ahead.
            if (fatura.GibGonderimDurumu == true)
            {
                return Response<PreviewPendingInvoiceResponse>.Fail(new[] { "Fatura zaten GIB'e gonderilmis; onizleme atlandi." });
            }

            // A whitespace-only series counts as none, so the default lookup runs.
            var gibSeri = (request.GibSeri ?? string.Empty).Trim();
            if (string.IsNullOrWhiteSpace(gibSeri))
            {
                gibSeri = await ResolveDefaultGibSeriAsync(
                    _storedProcedureRepository,
                    _db,
                    fatura.GibBelgeTipi,
                    cancellationToken);
            }

            // Reached when the document type matches none of the known kinds, or when no candidate
            // key holds a non-blank value in either source.
            if (string.IsNullOrWhiteSpace(gibSeri))
            {
                return Response<PreviewPendingInvoiceResponse>.Fail(new[]
                {
                    "gib_seri bos ve varsayilan seri bulunamadi. gib_seri gonderin veya E-Donusum ayarlarindaki varsayilan serileri kontrol edin."
                });
            }

            // The trimmed number passed here is the same value echoed back in the response;
            // counter type and year go through unchanged.
            var built = await EdmInvoiceDatabasePayloadBuilder.BuildAsync(
                _db,
                _storedProcedureRepository,
                fatura.FaturaNo.Trim(),
                request.CounterType,
                request.CounterYear,
                gibSeri,
                cancellationToken);

            // GibGonderimDurumu can be fixed to false because the earlier check already returned
            // for an invoice marked as sent.
            return Response<PreviewPendingInvoiceResponse>.SuccessResult(new PreviewPendingInvoiceResponse
            {
                FaturaId = request.FaturaId,
                FaturaNo = fatura.FaturaNo.Trim(),
                GibBelgeTipi = fatura.GibBelgeTipi,
                InvoiceId = built.InvoiceId,
                InvoiceUuid = built.InvoiceUuid,
                UblXml = built.UblXml,
                UblXmlBase64 = built.UblXmlBase64,
                GibGonderimDurumu = false,
                Durum = "Beklemede"
            });
        }
        catch (Exception ex)
        {
            // Catches everything, OperationCanceledException included, so a cancelled request also
            // ends as a failed Response carrying the exception message.
            return Response<PreviewPendingInvoiceResponse>.Fail(new[] { $"Fatura onizlemesi olusturulamadi: {ex.Message}" });
        }
    }

    private static async Task<string> ResolveDefaultGibSeriAsync(
        IStoredProcedureRepository storedProcedureRepository,
        AppDbContext db,
        string? gibBelgeTipi,
        CancellationToken cancellationToken)
    {
        var tip = (gibBelgeTipi ?? string.Empty).Trim();

        // Settings rows take priority; the stored procedure runs only when they yield no non-blank
        // value for this type.
        var map = await LoadEdonusumParametersAsync(db, cancellationToken);
        var fromDb = GetDefaultSeriFromMap(map, tip);
        if (!string.IsNullOrWhiteSpace(fromDb))
        {
            return fromDb;
        }

        // The procedure runs with an empty input model and only its first row is used, read
        // through the same key rules as the settings map.
        var company = await storedProcedureRepository.ExecuteQueryDynamicAsync<Dictionary<string, object>>(
            "p_EFaturaFirmaBilgileriGetir",
            new GetEFaturaBilgileriSpInputModel());
        var companyRow = company.Data.FirstOrDefault();
        return companyRow == null ? string.Empty : GetDefaultSeriFromMap(companyRow, tip);
    }

    private static async Task<Dictionary<string, object?>> LoadEdonusumParametersAsync(
        AppDbContext db,
        CancellationToken cancellationToken)
    {
        // The module name is compared after ToLower, and rows come newest id first, so the loop
        // below keeps the highest ParametreID for each name.
        var rows = await db.Parametreler
            .AsNoTracking()
            .Where(p => p.Modul != null && p.ParametreAdi != null && p.Modul.ToLower() == "e-donusum")
            .OrderByDescending(p => p.ParametreID)
            .ToListAsync(cancellationToken);

        // Keys are case-insensitive, so names differing only in case collapse to one entry.
        var dict = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);
        foreach (var p in rows)
        {
            var key = p.ParametreAdi!.Trim();
            // First one wins: with rows ID 9 and ID 4 both named VarsayilanEFaturaSeri, the value
            // from ID 9 is kept even when it is blank.
            if (!dict.ContainsKey(key))
            {
                // A blank value is stored as null, which FindValue skips before trying the next
                // candidate key; a newest blank row therefore masks an older filled row of the
                // same name.
                dict[key] = string.IsNullOrWhiteSpace(p.Deger) ? null : p.Deger!.Trim();
            }
        }

        return dict;
    }

    /// <summary>
    /// Picks candidate key names by document type and returns the first non-blank value, or an
    /// empty string for an unrecognised type.
    /// </summary>
    private static string GetDefaultSeriFromMap(IReadOnlyDictionary<string, object?> map, string? gibBelgeTipi)
    {
        var tip = (gibBelgeTipi ?? string.Empty).Trim();

        // E-FATURA must match exactly, ignoring case; other types merely containing FATURA fall
        // through.
        if (string.Equals(tip, "E-FATURA", StringComparison.OrdinalIgnoreCase))
        {
            return FindValue(map, "VarsayilanEFaturaSeri", "EFaturaSeri");
        }

        // OrdinalIgnoreCase does not treat the dotted capital İ as I, so both spellings are
        // tested; a lowercase 'e-arşiv' still matches the ARSIV check because its i upper-cases to
        // I.
        if (tip.Contains("ARŞIV", StringComparison.OrdinalIgnoreCase) ||
            tip.Contains("ARSIV", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(tip, "E-ARŞİV", StringComparison.OrdinalIgnoreCase))
        {
            return FindValue(map, "VarsayilanEArsivSeri", "VarsayilanEArşivSeri", "EArsivSeri");
        }

        // Export types get the same dotted and undotted spellings.
        if (tip.Contains("İHRACAT", StringComparison.OrdinalIgnoreCase) ||
            tip.Contains("IHRACAT", StringComparison.OrdinalIgnoreCase))
        {
            return FindValue(map, "VarsayilanEIhracatSeri", "VarsayilanIhracatSeri");
        }

        return string.Empty;
    }

    /// <summary>
    /// Keys are tried in the order given, and for each key the whole map is scanned with a
    /// case-insensitive compare, so matching does not depend on the comparer of the dictionary
    /// passed in; null or blank values are skipped.
    /// </summary>
    private static string FindValue(IReadOnlyDictionary<string, object?> map, params string[] keys)
    {
        foreach (var key in keys)
        {
            foreach (var kvp in map)
            {
                if (string.Equals(kvp.Key, key, StringComparison.OrdinalIgnoreCase))
                {
                    var value = kvp.Value?.ToString()?.Trim();
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        return value;
                    }
                }
            }
        }

        return string.Empty;
    }
}
