/*
 * Turns a list request into a call to p_EFatura_BeklemedeOlanFaturalariListele. Before the call,
 * it fills in default dates, enforces the three-month limit, and trims and normalizes the text
 * filters. Each returned row is copied and given a sent/waiting status. The parameters that were
 * used are echoed back. Any exception becomes a failed Response rather than propagating to the
 * caller.
 */
using MediatR;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Interfaces;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

public class ListPendingInvoicesRequestHandler : IRequestHandler<ListPendingInvoicesRequest, Response<ListPendingInvoicesResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;

    public ListPendingInvoicesRequestHandler(IStoredProcedureRepository storedProcedureRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
    }

    public async Task<Response<ListPendingInvoicesResponse>> Handle(ListPendingInvoicesRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // When dates are missing, the window runs from seven days before now up to now. Both
            // defaults use local time.
            var baslangic = request.BaslangicTarihi ?? DateTime.Now.AddDays(-7);
            var bitis = request.BitisTarihi ?? DateTime.Now;
            // AddMonths clamps to the end of the month. For example, with a start of 31 January
            // the limit is 30 April, so an end date of 1 May is rejected and 30 April is accepted.
            if (bitis > baslangic.AddMonths(3))
            {
                return Response<ListPendingInvoicesResponse>.Fail("Fatura tarih araligi 3 aydan fazla olamaz.");
            }

            // A blank value, "Tümü" or "Tumu" becomes an empty string, so all of these mean the
            // same thing to the stored procedure.
            var faturaTuru = NormalizeFaturaTuru(request.FaturaTuru);
            // This fallback is needed because JSON can set Tip to null or whitespace, which would
            // override the property initializer.
            var tip = string.IsNullOrWhiteSpace(request.Tip) ? "SF" : request.Tip.Trim();
            // Vkn and FaturaNo are sent as empty strings rather than null. The group code IDs are
            // passed through and may be null.
            var spParameters = new Dictionary<string, object?>
            {
                { "Vkn", request.Vkn?.Trim() ?? string.Empty },
                { "FaturaNo", request.FaturaNo?.Trim() ?? string.Empty },
                { "BaslangicTarihi", baslangic },
                { "BitisTarihi", bitis },
                { "FaturaTuru", faturaTuru },
                { "Tip", tip },
                { "FatGrupKodu1ID", request.FatGrupKodu1Id },
                { "FatGrupKodu2ID", request.FatGrupKodu2Id }
            };

            // When EAdisyon is false or null, no EAdisyon key is added, so the procedure receives
            // no such parameter at all.
            if (request.EAdisyon.GetValueOrDefault())
            {
                spParameters["EAdisyon"] = 1;
            }

            var result = await _storedProcedureRepository.ExecuteQueryDynamicAsync<Dictionary<string, object>>(
                "p_EFatura_BeklemedeOlanFaturalariListele",
                spParameters);

            // Each row is replaced by an enriched copy, and the order of rows is kept.
            var items = result.Data.Select(EnrichPendingInvoiceRow).ToList();

            // The Filters map reuses the trimmed, defaulted and normalized values. The client
            // therefore sees the effective window and type, for example dates that were defaulted
            // to the last seven days.
            return Response<ListPendingInvoicesResponse>.SuccessResult(new ListPendingInvoicesResponse
            {
                Items = items,
                Filters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
                {
                    { "vkn", spParameters["Vkn"] },
                    { "fatura_no", spParameters["FaturaNo"] },
                    { "baslangic_tarihi", baslangic },
                    { "bitis_tarihi", bitis },
                    { "fatura_turu", faturaTuru },
                    { "tip", tip },
                    { "fat_grup_kodu1_id", request.FatGrupKodu1Id },
                    { "fat_grup_kodu2_id", request.FatGrupKodu2Id },
                    { "e_adisyon", request.EAdisyon.GetValueOrDefault() }
                }
            });
        }
        catch (Exception ex)
        {
            // The exception message is appended to a fixed prefix.
            return Response<ListPendingInvoicesResponse>.Fail($"Beklemedeki faturalar listelenemedi: {ex.Message}");
        }
    }

    private static string NormalizeFaturaTuru(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return string.Empty;

        var normalized = value.Trim();
        if (string.Equals(normalized, "Tümü", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(normalized, "Tumu", StringComparison.OrdinalIgnoreCase))
            return string.Empty;

        return normalized;
    }

    /// <summary>
    /// The copy uses a case-insensitive comparer. If a row holds two keys that differ only in
    /// letter case, the copy throws, and the Handle catch turns that into a failure. The original
    /// row is left untouched.
    /// </summary>
    private static Dictionary<string, object> EnrichPendingInvoiceRow(Dictionary<string, object> row)
    {
        var enriched = new Dictionary<string, object>(row, StringComparer.OrdinalIgnoreCase);
        var gibGonderildi = ReadBoolean(row, "GibGonderimDurumu");

        enriched["Durum"] = gibGonderildi ? "Gonderildi" : "Beklemede";
        enriched["gib_gonderim_durumu"] = gibGonderildi;

        return enriched;
    }

    /// <summary>
    /// Scans the keys linearly and case-insensitively, using the first match. A missing key gives
    /// false.
    /// </summary>
    private static bool ReadBoolean(IReadOnlyDictionary<string, object> row, string key)
    {
        foreach (var pair in row)
        {
            if (!string.Equals(pair.Key, key, StringComparison.OrdinalIgnoreCase))
                continue;

            // Bools are returned as they are. Any integer type is true when it is nonzero. The
            // string "true" or "false" is parsed directly, so "1" is read as true and "0" as
            // false. Null, decimals and any other type fall through to false.
            return pair.Value switch
            {
                bool boolValue => boolValue,
                byte or sbyte or short or ushort or int or uint or long or ulong => Convert.ToInt64(pair.Value) != 0,
                string stringValue when bool.TryParse(stringValue, out var parsedBool) => parsedBool,
                string stringValue when long.TryParse(stringValue, out var parsedInt) => parsedInt != 0,
                _ => false
            };
        }

        return false;
    }
}
