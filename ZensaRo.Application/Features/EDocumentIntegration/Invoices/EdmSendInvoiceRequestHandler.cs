/*
 * Sends one invoice to the e-document service and, for invoices loaded from the database, records
 * the result there. Handle picks the UBL payload from the request's XML, base64 XML or raw
 * content, or builds it from a stored invoice number. It then fills in missing IDs from the XML
 * and checks that the payload has no Signature, matches the request IDs and has a receiver, before
 * calling the SOAP client. PersistSendResultAsync writes the sent state, and on a first send the
 * counter, in one transaction that it re-reads to confirm. Every failure is returned as a Fail
 * response and written to a send log table, except when a duplicate-invoice fault lets the stored
 * row be synced instead.
 */
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using ZensaRo.Application.EDocumentIntegration;
using ZensaRo.Application.Features.EDocumentIntegration.Configuration;
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Common;
using MediatR;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Persistence;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

/// <summary>
/// Handles one request per call and keeps no state between calls, apart from the injected database
/// context it shares with the persistence and logging helpers.
/// </summary>
public class EdmSendInvoiceRequestHandler(IEDocumentOperationsClient client, EDocumentEndpointResolver endpointResolver, AppDbContext db, IStoredProcedureRepository storedProcedureRepository) : IRequestHandler<EdmSendInvoiceRequest, Response<EdmSoapOperationResponse>>
{
    private IEDocumentOperationsClient _client = client;
    private EDocumentEndpointResolver _endpointResolver = endpointResolver;
    private AppDbContext _db = db;
    private IStoredProcedureRepository _storedProcedureRepository = storedProcedureRepository;

    public async Task<Response<EdmSoapOperationResponse>> Handle(EdmSendInvoiceRequest request, CancellationToken cancellationToken)
    {
        // fail names the payload source chosen so far and failDiag describes the decoded XML; both
        // go into the error text and the log, so they are set before any step that can throw.
        string fail = "unknown";
        string failDiag = "ubl_diag=not_available";
        string header = request.InvoiceHeaderXml;
        string invoiceId = request.InvoiceId;
        string uuid = request.InvoiceUuid;
        // Stays null unless the payload was built from a stored invoice, and only then is the
        // database updated after sending or on a duplicate fault.
        DbSendPersistenceContext? dbSendContext = null;
        try
        {
            string base64 = request.ContentBase64;
            string ublFromRequest = request.UblXml;
            // Source priority is UblXml first, then UblXmlBase64 only when UblXml is blank, then
            // the stored invoice only when both UBL and ContentBase64 are blank.
            if (!string.IsNullOrWhiteSpace(ublFromRequest))
            {
                fail = "ubl_xml";
            }

            if (string.IsNullOrWhiteSpace(ublFromRequest) && !string.IsNullOrWhiteSpace(request.UblXmlBase64))
            {
                ublFromRequest = EdmUblPayloadBuilder.DecodeUblXmlBase64(request.UblXmlBase64);
                fail = "ubl_xml_base64";
            }

            if (string.IsNullOrWhiteSpace(ublFromRequest) && string.IsNullOrWhiteSpace(base64))
            {
                if (!string.IsNullOrWhiteSpace(request.SourceInvoiceNo))
                {
                    fail = "source_invoice_no";
                    // The built payload replaces any UBL from the request, and its persistence
                    // context ties the send to a database row.
                    var built = await EdmInvoiceDatabasePayloadBuilder.BuildAsync(
                        _db,
                        _storedProcedureRepository,
                        request.SourceInvoiceNo,
                        request.SourceCounterType,
                        request.SourceCounterYear,
                        request.SourceGibSeri,
                        cancellationToken);

                    ublFromRequest = built.UblXml;
                    dbSendContext = built.SendPersistenceContext;
                    // The request header is cleared for database-built payloads, so header_len is
                    // 0 in the diagnostics.
                    header = string.Empty;
                }
            }

            if (!string.IsNullOrWhiteSpace(ublFromRequest))
            {
                // Request values win, and values read from the XML only fill blanks; for example,
                // a request invoice_id "A1" is kept even if the XML has another cbc:ID.
                var fromXml = EdmUblPayloadBuilder.FromXml(ublFromRequest);
                invoiceId = FirstNotEmpty(invoiceId, fromXml.InvoiceId);
                uuid = FirstNotEmpty(uuid, fromXml.InvoiceUuid);
                base64 = FirstNotEmpty(base64, fromXml.ContentBase64);
            }
            else if (!string.IsNullOrWhiteSpace(base64))
            {
                // UBL yeniden üretilmiyor; yalnızca verilen base64 olduğu gibi kullanılıyor.
                fail = "content_base64";
            }

            // The three checks run after every source has been tried, so a request that supplies
            // only a source invoice number still fails here if the built XML lacks these values.
            if (string.IsNullOrWhiteSpace(invoiceId))
            {
                throw new InvalidOperationException("invoice_id zorunludur. 'invoice_id' veya 'ubl_xml' icindeki cbc:ID saglanmalidir.");
            }
            if (string.IsNullOrWhiteSpace(uuid))
            {
                throw new InvalidOperationException("invoice_uuid zorunludur. 'invoice_uuid' veya 'ubl_xml' icindeki cbc:UUID saglanmalidir.");
            }
            if (string.IsNullOrWhiteSpace(base64))
            {
                throw new InvalidOperationException(
                    "content_base64 zorunludur. Bu endpoint UBL uretmez; dis sistemden alinan gecerli UBL XML'i " +
                    "'ubl_xml' veya 'ubl_xml_base64' olarak, ya da dogrudan onun base64 karsiligini 'content_base64' olarak gondermelisiniz.");
            }

            // content_base64 is decoded and parsed even when it came from UBL, so the checks below
            // always run on the exact bytes that will be sent; a parse error goes to the catch
            // with failDiag still "ubl_diag=not_available".
            var fromBase64 = EdmUblPayloadBuilder.FromBase64(base64);
            var invoiceXmlFromBase64 = EdmUblPayloadBuilder.DecodeBase64ToXml(base64, "content_base64");
            var doc = XDocument.Parse(invoiceXmlFromBase64, LoadOptions.PreserveWhitespace);
            var root = doc.Root;
            var rootName = root?.Name.LocalName ?? "<null>";
            // Only the first 40 child element names are recorded, which keeps the diagnostic
            // string bounded.
            var children = root is null
                ? string.Empty
                : string.Join(",", root.Elements().Select(e => e.Name.LocalName).Take(40));
            // A Signature is detected as a direct child of the root or, more loosely, as the text
            // "<Signature" or ":Signature" anywhere in the document.
            var hasSignature = (root?.Elements().Any(e => string.Equals(e.Name.LocalName, "Signature", StringComparison.OrdinalIgnoreCase)) ?? false)
                || invoiceXmlFromBase64.IndexOf("<Signature", StringComparison.OrdinalIgnoreCase) >= 0
                || invoiceXmlFromBase64.IndexOf(":Signature", StringComparison.OrdinalIgnoreCase) >= 0;
            var headerHasSignature = (header.IndexOf("<Signature", StringComparison.OrdinalIgnoreCase) >= 0) ||
                                     (header.IndexOf(":Signature", StringComparison.OrdinalIgnoreCase) >= 0);
            failDiag = $"ubl_diag=root={rootName};has_signature={(hasSignature ? "1" : "0")};children={children}";
            failDiag += $";invoice_id={invoiceId};invoice_uuid={uuid}";
            failDiag += $";header_len={header.Length};header_has_signature={(headerHasSignature ? "1" : "0")}";

            // A payload that contains a signature is rejected before sending, and the error names
            // the payload source.
            if (hasSignature)
            {
                throw new InvalidOperationException(
                    $"Tanilama: Cozulen UBL XML icinde Signature elementi var. Kaynak='{fail}', invoice_id='{invoiceId}', source_invoice_no='{request.SourceInvoiceNo}'.");
            }

            // A mismatch is raised only when the decoded content has its own ID; an empty ID
            // inside the content does not block the send.
            if (!string.IsNullOrWhiteSpace(fromBase64.InvoiceId) &&
                !string.Equals(invoiceId, fromBase64.InvoiceId, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException($"invoice_id uyusmuyor. Request: '{invoiceId}', UBL: '{fromBase64.InvoiceId}'.");
            }

            if (!string.IsNullOrWhiteSpace(fromBase64.InvoiceUuid) &&
                !string.Equals(uuid, fromBase64.InvoiceUuid, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException($"invoice_uuid uyusmuyor. Request: '{uuid}', UBL: '{fromBase64.InvoiceUuid}'.");
            }

            // Receiver values are trimmed first, so whitespace-only input counts as missing and
            // can be filled from the UBL by the resolver.
            var receiverVkn = (request.ReceiverVkn ?? string.Empty).Trim();
            var receiverAlias = (request.ReceiverAlias ?? string.Empty).Trim();
            EdmUblReceiverResolver.ApplyFromUblIfMissing(invoiceXmlFromBase64, ref receiverVkn, ref receiverAlias);
            // Both receiver values must be non-blank after that step, or the send stops here.
            if (string.IsNullOrWhiteSpace(receiverVkn))
            {
                throw new InvalidOperationException(
                    "receiver_vkn zorunludur veya UBL icinde AccountingCustomerParty altinda schemeID='VKN' veya 'TCKN' olan ID bulunmalidir.");
            }

            if (string.IsNullOrWhiteSpace(receiverAlias))
            {
                throw new InvalidOperationException(
                    "receiver_alias zorunludur veya UBL icinde alici EndpointID (e-Fatura posta kutusu) bulunmalidir. " +
                    "e-Arsiv icin UBL ProfileID=EARSIVFATURA ise bos birakildiginda 'defaultpk' kullanilir.");
            }

            // The endpoint is resolved per call, just before the SOAP request.
            var endpoint = _endpointResolver.ResolveInvoice(null, "endpoint");
            var soap = await _client.SendInvoiceAsync(
                endpoint,
                request.SessionId,
                receiverVkn,
                receiverAlias,
                invoiceId,
                uuid,
                header,
                base64,
                request.ApplicationName,
                request.ChannelName,
                request.HostName,
                request.Reason,
                request.Compressed,
                cancellationToken);

            // The UUID parsed from the SOAP response is preferred for storage, and the request
            // UUID is the fallback when the response has none.
            var parsedUuid = EdmSoapResponseParser.FirstLocalValue(soap, "UUID");
            var soapAcceptedUuid = EdmSoapResponseParser.ResponseIndicatesAcceptedUuid(soap);
            var soapHasFault = SoapContainsFault(soap);
            var persistedUuid = FirstNotEmpty(parsedUuid, uuid);

            var soapMessage = $"Fatura gonderimi EDM'ye iletildi. BelgeNo={invoiceId}, ETTN={uuid}.";
            var dbUpdateApplied = false;
            // The database is updated only when the response has no Fault element and the payload
            // came from a stored invoice; an exception from persistence falls into the catch
            // below.
            if (!soapHasFault && dbSendContext is not null)
            {
                var persisted = await PersistSendResultAsync(dbSendContext, invoiceId, persistedUuid, cancellationToken);
                dbUpdateApplied = true;
                soapMessage = persisted.message;
            }

            // Success is returned whenever the SOAP call completes, even with a Fault;
            // DbUpdateApplied and the message show whether the database changed.
            return Response<EdmSoapOperationResponse>.SuccessResult(new EdmSoapOperationResponse
            {
                RawXml = soap,
                ParsedUuid = persistedUuid,
                SendInvoiceAcceptedByUuidRule = soapAcceptedUuid,
                Message = soapMessage,
                DbUpdateApplied = dbUpdateApplied
            });
        }
        catch (Exception ex)
        {
            var detail = FormatExceptionDetail(ex);
            // A duplicate-invoice fault is handled only for database-built payloads, and the ID
            // and UUID taken from the fault text are what get stored.
            if (dbSendContext is not null && TryParseEdmDuplicateInvoiceFault(detail, out var dupId, out var dupUuid))
            {
                try
                {
                    // On success the stored row is synced and a success response is returned
                    // instead of a failure.
                    var persisted = await PersistSendResultAsync(dbSendContext, dupId, dupUuid, cancellationToken);
                    return Response<EdmSoapOperationResponse>.SuccessResult(new EdmSoapOperationResponse
                    {
                        ParsedUuid = dupUuid,
                        SendInvoiceAcceptedByUuidRule = true,
                        Message =
                            $"Fatura EDM'de zaten mevcuttu; DB gonderim durumu guncellendi. BelgeNo={dupId}, ETTN={dupUuid}. {persisted.message}",
                        DbUpdateApplied = true
                    });
                }
                catch (Exception exDup)
                {
                    // A failed sync keeps the original fault and adds the sync error, then
                    // continues to the normal failure log and response.
                    detail = $"{detail} | DB senkronizasyonu basarisiz: {exDup.Message}";
                }
            }

            // Failures are logged before the Fail response is built, and the logger swallows its
            // own errors, so logging cannot change what is returned.
            await TryWriteSendFailureLogAsync(
                request.SourceInvoiceNo,
                fail,
                invoiceId,
                uuid,
                $"{failDiag}. {detail}",
                cancellationToken);
            return Response<EdmSoapOperationResponse>.Fail(
                $"Kaynak='{fail}'. {failDiag}. {detail}");
        }
    }

    /// <summary>
    /// Runs inside the execution strategy so that a retry repeats the whole transaction, which EF
    /// Core requires for user-started transactions under a retrying strategy.
    /// </summary>
    private async Task<(string message, bool dbUpdateApplied)> PersistSendResultAsync(
        DbSendPersistenceContext context,
        string invoiceId,
        string invoiceUuid,
        CancellationToken cancellationToken)
    {
        var strategy = _db.Database.CreateExecutionStrategy();
        return await strategy.ExecuteAsync(async () =>
        {
            await using var transaction = await _db.Database.BeginTransactionAsync(cancellationToken);
            try
            {
                // The stored procedure runs first, and a direct UPDATE then sets the same number,
                // UUID and sent flag plus the edit stamp on the same row.
                EnsureProcedureSucceeded(await _storedProcedureRepository.ExecuteNonQueryAsync(
                    "p_EFatura_GonderimDurumu_Guncelle",
                    new
                    {
                        FaturaID = context.FaturaId,
                        GibBelgeNo = invoiceId,
                        ETTN = invoiceUuid,
                        Durum = true
                    }), "p_EFatura_GonderimDurumu_Guncelle");

                var updated = await _db.Database.ExecuteSqlInterpolatedAsync(
                    $"""
                    UPDATE Fatura
                    SET GibBelgeNo = {invoiceId},
                        ETTN = {invoiceUuid},
                        GibGonderimDurumu = {true},
                        DuzenlemeTarihi = {DateTime.Now},
                        DuzenlemeYapanKullanici = {"API-EDM"}
                    WHERE FaturaID = {context.FaturaId}
                    """,
                    cancellationToken);

                // Zero affected rows means the FaturaID no longer exists, and the throw rolls back
                // the procedure's work done under this transaction.
                if (updated == 0)
                {
                    throw new InvalidOperationException($"Fatura satiri bulunamadi. FaturaID='{context.FaturaId}'.");
                }

                // The counter moves only on a first send, meaning the row had no previous GIB
                // number, and only when a counter series and an issue date are known.
                var syncCounterAfterSend = string.IsNullOrWhiteSpace(context.PreviousGibBelgeNo)
                    && !string.IsNullOrWhiteSpace(context.CounterSeri)
                    && context.IssueDate.HasValue;

                if (syncCounterAfterSend)
                {
                    // For example, invoice ID "ABC2024000000123" gives sequence 123, so the
                    // counter is set to "124".
                    var invoiceSequence = ParseCounterSequence(invoiceId);
                    EnsureProcedureSucceeded(await _storedProcedureRepository.ExecuteNonQueryAsync(
                        "p_GibFaturaSayaciGuncelle",
                        new
                        {
                            Seri = context.CounterSeri,
                            Deger = (invoiceSequence + 1).ToString(CultureInfo.InvariantCulture),
                            IslemTarihi = context.IssueDate.Value,
                            Yil = context.CounterYear
                        }), "p_GibFaturaSayaciGuncelle");
                }

                // The row is read back without tracking inside the same transaction to confirm the
                // number and UUID, compared trimmed and case-insensitively, before anything is
                // committed.
                var verified = await _db.Fatura
                    .AsNoTracking()
                    .Where(x => x.FaturaID == context.FaturaId)
                    .Select(x => new { x.GibBelgeNo, x.ETTN, x.GibGonderimDurumu })
                    .FirstOrDefaultAsync(cancellationToken);

                if (verified is null)
                {
                    throw new InvalidOperationException($"Gonderim sonrasi dogrulama yapilamadi. FaturaID='{context.FaturaId}' bulunamadi.");
                }

                var belgeNoOk = string.Equals((verified.GibBelgeNo ?? string.Empty).Trim(), invoiceId.Trim(), StringComparison.OrdinalIgnoreCase);
                var ettnOk = string.Equals((verified.ETTN ?? string.Empty).Trim(), invoiceUuid.Trim(), StringComparison.OrdinalIgnoreCase);
                if (!belgeNoOk || !ettnOk)
                {
                    throw new InvalidOperationException(
                        $"Gonderim sonrasi dogrulama basarisiz. DB[GibBelgeNo='{verified.GibBelgeNo}', ETTN='{verified.ETTN}'], Beklenen[GibBelgeNo='{invoiceId}', ETTN='{invoiceUuid}'].");
                }

                await transaction.CommitAsync(cancellationToken);

                return (
                    message: syncCounterAfterSend
                        ? $"Gonderildi. BelgeNo={invoiceId}, ETTN={invoiceUuid}, sayac guncellendi."
                        : $"Gonderildi. BelgeNo={invoiceId}, ETTN={invoiceUuid}, sayac korunarak devam edildi.",
                    dbUpdateApplied: true);
            }
            catch (Exception ex)
            {
                // Rolls back, logs the error under payload source "source_invoice_no" and
                // rethrows, so Handle's catch also sees it.
                await transaction.RollbackAsync(cancellationToken);
                await TryWriteSendFailureLogAsync(
                    context.InvoiceNo,
                    "source_invoice_no",
                    invoiceId,
                    invoiceUuid,
                    $"DB persist failed: {FormatExceptionDetail(ex)}",
                    cancellationToken);
                throw;
            }
        });
    }

    /// <summary>
    /// Returns false for blank text; otherwise it looks for any element whose local name is Fault,
    /// and for XML that cannot be parsed it falls back to a text search for "&lt;Fault" or
    /// ":Fault".
    /// </summary>
    private static bool SoapContainsFault(string xml)
    {
        if (string.IsNullOrWhiteSpace(xml))
        {
            return false;
        }

        try
        {
            return XDocument.Parse(xml, LoadOptions.PreserveWhitespace).Descendants()
                .Any(e => string.Equals(e.Name.LocalName, "Fault", StringComparison.OrdinalIgnoreCase));
        }
        catch
        {
            return xml.IndexOf("<Fault", StringComparison.OrdinalIgnoreCase) >= 0
                   || xml.IndexOf(":Fault", StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }

    /// <summary>
    /// Turns a failed stored procedure result into an exception, so the caller's catch rolls back
    /// the transaction.
    /// </summary>
    private static void EnsureProcedureSucceeded(StoredProcedureResult<object> result, string procedureName)
    {
        if (!result.IsSuccess)
        {
            throw new InvalidOperationException($"{procedureName} basarisiz: {result.ErrorMessage}");
        }
    }

    /// <summary>
    /// Joins every digit in the ID and takes the last nine as the sequence, so letters and
    /// separators are ignored; with fewer than nine digits it throws.
    /// </summary>
    private static int ParseCounterSequence(string invoiceId)
    {
        var digits = new string(invoiceId.Where(char.IsDigit).ToArray());
        if (digits.Length < 9)
        {
            throw new InvalidOperationException(
                $"Belge no sayaca cevrilemedi: '{invoiceId}'.");
        }

        var sequenceBlock = digits[^9..];
        // char.IsDigit also accepts non-ASCII digits, which this invariant parse rejects, so this
        // branch catches IDs whose last nine digits are not plain 0-9.
        if (!int.TryParse(sequenceBlock, NumberStyles.Integer, CultureInfo.InvariantCulture, out var sequence))
        {
            throw new InvalidOperationException(
                $"Belge no sayac degeri gecersiz: '{invoiceId}'.");
        }

        return sequence;
    }

    /// <summary>
    /// Creates the log table on first use and then inserts one row, with both steps wrapped so that
    /// any error, cancellation included, is swallowed.
    /// </summary>
    private async Task TryWriteSendFailureLogAsync(
        string? sourceInvoiceNo,
        string payloadSource,
        string? invoiceId,
        string? invoiceUuid,
        string detail,
        CancellationToken cancellationToken)
    {
        try
        {
            await _db.Database.ExecuteSqlRawAsync(
                """
                IF OBJECT_ID(N'dbo.EDocumentSendLog', N'U') IS NULL
                BEGIN
                    CREATE TABLE dbo.EDocumentSendLog
                    (
                        Id BIGINT IDENTITY(1,1) PRIMARY KEY,
                        CreatedAt DATETIME2 NOT NULL CONSTRAINT DF_EDocumentSendLog_CreatedAt DEFAULT SYSUTCDATETIME(),
                        ProcessType NVARCHAR(32) NOT NULL,
                        SourceInvoiceNo NVARCHAR(64) NULL,
                        PayloadSource NVARCHAR(64) NULL,
                        InvoiceId NVARCHAR(64) NULL,
                        InvoiceUuid NVARCHAR(128) NULL,
                        Detail NVARCHAR(MAX) NULL
                    );
                END
                """,
                cancellationToken);

            // The values are interpolated as SQL parameters, and ProcessType is always
            // "SendInvoice".
            await _db.Database.ExecuteSqlInterpolatedAsync(
                $"""
                INSERT INTO dbo.EDocumentSendLog
                (
                    ProcessType,
                    SourceInvoiceNo,
                    PayloadSource,
                    InvoiceId,
                    InvoiceUuid,
                    Detail
                )
                VALUES
                (
                    {"SendInvoice"},
                    {sourceInvoiceNo},
                    {payloadSource},
                    {invoiceId},
                    {invoiceUuid},
                    {detail}
                )
                """,
                cancellationToken);
        }
        catch
        {
            // Loglama hiçbir senaryoda SendInvoice sonucunu bozmamalı.
        }
    }

    /// <summary>
    /// Exception mesajlarını iç exception zinciriyle birlikte birleştirir; sonuç 4000 karakterle kısıtlanır.
    /// </summary>
    private static string FormatExceptionDetail(Exception ex)
    {
        var sb = new StringBuilder();
        Exception? cur = ex;
        // The loop stops once 4000 characters are reached, but the last message can push past
        // that, so the result is cut to 4000 characters plus an ellipsis; for example, outer "A"
        // with inner "B" gives "A | Inner: B".
        while (cur is not null && sb.Length < 4000)
        {
            if (sb.Length > 0)
            {
                sb.Append(" | Inner: ");
            }

            sb.Append(cur.Message.Trim());
            cur = cur.InnerException;
        }

        return sb.Length <= 4000 ? sb.ToString() : sb.ToString(0, 4000) + "…";
    }

    /// <summary>
    /// Zaten EDM'de kayıtlı fatura için dönen tekrar hatasından UUID/ID değerlerini çıkarır;
    /// bu değerlerle DB satırı senkron edilir.
    /// </summary>
    private static bool TryParseEdmDuplicateInvoiceFault(string detail, out string invoiceId, out string invoiceUuid)
    {
        invoiceId = string.Empty;
        invoiceUuid = string.Empty;
        if (string.IsNullOrWhiteSpace(detail))
        {
            return false;
        }

        // Quick keyword check: the text must contain at least one of these words, or it is not
        // treated as a duplicate fault and no regex runs.
        if (detail.IndexOf("tekrar", StringComparison.OrdinalIgnoreCase) < 0
            && detail.IndexOf("Daha", StringComparison.OrdinalIgnoreCase) < 0
            && detail.IndexOf("gonder", StringComparison.OrdinalIgnoreCase) < 0
            && detail.IndexOf("gönder", StringComparison.OrdinalIgnoreCase) < 0)
        {
            return false;
        }

        // Matches a 36-character hex-and-dash UUID and then the first later "ID=" value on the
        // same line, because "." does not cross newlines without Singleline.
        var m = Regex.Match(
            detail,
            @"UUID\s*=\s*([0-9a-fA-F-]{36}).*?ID\s*=\s*([A-Z0-9]+)",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        if (!m.Success)
        {
            return false;
        }

        invoiceUuid = m.Groups[1].Value.Trim();
        invoiceId = m.Groups[2].Value.Trim();
        // Both values must be non-empty for the caller to sync the database with them.
        return invoiceId.Length > 0 && invoiceUuid.Length > 0;
    }

    private static string FirstNotEmpty(string? current, string? fallback)
    {
        // Whitespace-only counts as empty, and a null fallback becomes an empty string, so the
        // result is never null.
        return string.IsNullOrWhiteSpace(current) ? (fallback ?? string.Empty) : current;
    }
}
