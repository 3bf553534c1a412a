/*
 * Turns an EDM connector status string into an EdmStatusResolution that gives its meaning, whether
 * the flow has ended, whether to keep polling, and what to do next. Known statuses come from a
 * fixed case-insensitive table. Blank input and unknown statuses get generic non-terminal answers,
 * with polling suggested only when the unknown text contains WAIT.
 */
namespace ZensaRo.Application.Constants;

/// <summary>
/// EDM zarflama / gonderim durumlari (<c>CONNECTOR_STATUS</c> tablosu) ve ticari yanit adimlari.
/// Tutarlilik: FlapV3 veritabanindaki <c>connectorStatusDescription</c> ile birebir ayni dizgiler kullanilmalidir.
/// </summary>
public static class EdmConnectorStatusCatalog
{
    public const string PackageProcessing = "PACKAGE - PROCESSING";
    public const string PackageFail = "PACKAGE - FAIL";
    public const string SendProcessing = "SEND - PROCESSING";
    public const string SendWaitGibResponse = "SEND - WAIT_GIB_RESPONSE";
    public const string SendWaitSystemResponse = "SEND - WAIT_SYSTEM_RESPONSE";
    public const string SendSucceed = "SEND - SUCCEED";
    public const string SendFailed = "SEND - FAILED";
    public const string SendWaitApplicationResponse = "SEND - WAIT_APPLICATION_RESPONSE";
    public const string ReceiveWaitApplicationResponse = "RECEIVE - WAIT_APPLICATION_RESPONSE";
    public const string AcceptedSucceed = "ACCEPTED - SUCCEED";
    public const string RejectedSucceed = "REJECTED - SUCCEED";
    public const string CancelledSucceed = "CANCELLED - SUCCEED";

    public static EdmStatusResolution Resolve(string? connectorStatusDescription)
    {
        if (string.IsNullOrWhiteSpace(connectorStatusDescription))
            return new EdmStatusResolution("Bilinmeyen veya bos status.", false, false, "GetInvoice / durum sorgusu ile dogrula.");
        // Trimming plus the table's OrdinalIgnoreCase comparer means " send - succeed " still
        // matches SendSucceed; the spacing around the dash must still match exactly.
        var key = connectorStatusDescription.Trim();
        if (Map.TryGetValue(key, out var resolution))
            return resolution;
        // Unlisted text such as "SEND - WAIT_X" gets RequiresPolling true through this
        // case-insensitive substring test, but is never marked terminal.
        var waitLike = key.Contains("WAIT", StringComparison.OrdinalIgnoreCase);
        return new EdmStatusResolution("Tanimlanmamis EDM status.", false, waitLike,
            waitLike ? "Poll onerilir." : "Durumu operasyonel olarak dogrula.");
    }

    /// <summary>
    /// Terminal entries are the two failures and the accepted, rejected and cancelled outcomes.
    /// SEND - SUCCEED is not terminal. RECEIVE - WAIT_APPLICATION_RESPONSE is neither terminal nor
    /// polled; its action asks for an accept or reject reply instead.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, EdmStatusResolution> Map =
        new Dictionary<string, EdmStatusResolution>(StringComparer.OrdinalIgnoreCase)
        {
            [PackageProcessing] = new("Zarflama suruyor.", false, true, "Bekle ve tekrar sorgula."),
            [PackageFail] = new("Zarflama hatasi.", true, false, "Belgeyi duzelt, yeniden gonder."),
            [SendProcessing] = new("Gonderim devam ediyor.", false, true, "Bekle ve poll."),
            [SendWaitGibResponse] = new("GIB cevabi bekleniyor.", false, true, "Periyodik sorgu (poll)."),
            [SendWaitSystemResponse] = new("Sistem cevabi bekleniyor.", false, true, "Poll."),
            [SendSucceed] = new("Iletim basarili.", false, false, "Final / arsiv adimina gec."),
            [SendFailed] = new("Iletim basarisiz.", true, false, "Duzelt ve yeniden gonder."),
            // Ticari senaryolarda SEND akisinin devami (EDM dokumanlarindaki yaygin degerler).
            [SendWaitApplicationResponse] = new("Alici uygulama yaniti bekleniyor.", false, true,
                "Poll; ticari senaryoda yanit bekle."),
            [ReceiveWaitApplicationResponse] = new("Gelen ticari belgeye yanit bekleniyor.", false, false,
                "KABUL/RED ver."),
            [AcceptedSucceed] = new("Alici kabul etti.", true, false, "Basarili kapanis."),
            [RejectedSucceed] = new("Alici reddetti.", true, false, "Is kurali: duzeltme veya yeniden gonderim."),
            [CancelledSucceed] = new("Iptal tamamlandi.", true, false, "Sureci kapat.")
        };
}

/// <summary>
/// Positional record: Meaning and RecommendedAction are Turkish text, while IsTerminal and
/// RequiresPolling are the two flags. Value equality makes table entries compare by content.
/// </summary>
public sealed record EdmStatusResolution(
    string Meaning,
    bool IsTerminal,
    bool RequiresPolling,
    string RecommendedAction);
