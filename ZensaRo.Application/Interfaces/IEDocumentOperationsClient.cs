/*
 * Contract for the e-document calls made after login: sending, listing, checking, answering,
 * archiving and cancelling invoices, plus balance, dispatch, user and adisyon calls. Every method
 * takes the endpoint and a session id first and operation-specific arguments next. Then come the
 * same applicationName, channelName, hostName, reason and compressed values the login calls use,
 * and a cancellation token. Nothing here stores the session, so callers pass it on each call. All
 * results come back as raw strings, leaving parsing to the caller.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Interfaces;

public interface IEDocumentOperationsClient
{
    /// <summary>
    /// invoiceHeaderXml and contentBase64 are plain strings, so the caller builds the XML and does
    /// the Base64 encoding before calling.
    /// </summary>
    Task<string> SendInvoiceAsync(
        string endpoint,
        string sessionId,
        string receiverVkn,
        string receiverAlias,
        string invoiceId,
        string invoiceUuid,
        string invoiceHeaderXml,
        string contentBase64,
        string applicationName,
        string channelName,
        string hostName,
        string reason,
        bool compressed,
        CancellationToken cancellationToken);

    /// <summary>
    /// Dates, direction and isArchived are strings rather than typed values, so their format is
    /// whatever the caller and the remote service agree on.
    /// </summary>
    Task<string> GetInvoiceListAsync(
        string endpoint,
        string sessionId,
        string direction,
        string startDate,
        string endDate,
        string sender,
        string id,
        string isArchived,
        string connectorStatusDescription,
        string applicationName,
        string channelName,
        string hostName,
        string reason,
        bool compressed,
        CancellationToken cancellationToken);

    /// <summary>
    /// Takes exactly the same parameters as GetInvoiceListAsync; only the method chosen tells the
    /// implementation which listing to make.
    /// </summary>
    Task<string> GetInvoiceListNewAsync(
        string endpoint,
        string sessionId,
        string direction,
        string startDate,
        string endDate,
        string sender,
        string id,
        string isArchived,
        string connectorStatusDescription,
        string applicationName,
        string channelName,
        string hostName,
        string reason,
        bool compressed,
        CancellationToken cancellationToken);

    Task<string> CheckInvoiceNoAsync(
        string endpoint,
        string sessionId,
        string invoiceId,
        string applicationName,
        string channelName,
        string hostName,
        string reason,
        bool compressed,
        CancellationToken cancellationToken);

    /// <summary>
    /// The SOAP action is a parameter, so this one method serves every response action the caller
    /// names. The signature does not tie the lengths of invoiceIds and descriptions together.
    /// </summary>
    Task<string> SendInvoiceResponseWithServerSignAsync(
        string endpoint,
        string sessionId,
        string soapAction,
        string status,
        IReadOnlyList<string> invoiceIds,
        IReadOnlyList<string> descriptions,
        string applicationName,
        string channelName,
        string hostName,
        string reason,
        bool compressed,
        CancellationToken cancellationToken);

    /// <summary>
    /// The archive action likewise comes from the caller rather than being fixed per method.
    /// </summary>
    Task<string> ArchiveInvoiceAsync(
        string endpoint,
        string sessionId,
        string archiveAction,
        string invoiceId,
        string applicationName,
        string channelName,
        string hostName,
        string reason,
        bool compressed,
        CancellationToken cancellationToken);

    /// <summary>
    /// Cancelling takes both the invoice id and the uuid.
    /// </summary>
    Task<string> InvoiceCancelAsync(
        string endpoint,
        string sessionId,
        string invoiceId,
        string uuid,
        string applicationName,
        string channelName,
        string hostName,
        string reason,
        bool compressed,
        CancellationToken cancellationToken);

    Task<string> GetBalanceAsync(
        string endpoint,
        string sessionId,
        string applicationName,
        string channelName,
        string hostName,
        string reason,
        bool compressed,
        CancellationToken cancellationToken);

    Task<string> GetDespatchListAsync(
        string endpoint,
        string sessionId,
        string startDate,
        string endDate,
        string direction,
        string applicationName,
        string channelName,
        string hostName,
        string reason,
        bool compressed,
        CancellationToken cancellationToken);

    Task<string> DespatchSendAsync(
        string endpoint,
        string sessionId,
        string despatchId,
        string despatchUuid,
        string contentBase64,
        string applicationName,
        string channelName,
        string hostName,
        string reason,
        bool compressed,
        CancellationToken cancellationToken);

    /// <summary>
    /// One string carries vknOrTckn, so the caller decides which identifier to send.
    /// </summary>
    Task<string> UserCheckAsync(
        string endpoint,
        string sessionId,
        string vknOrTckn,
        string applicationName,
        string channelName,
        string hostName,
        string reason,
        bool compressed,
        CancellationToken cancellationToken);

    Task<string> GetAdisyonAsync(
        string endpoint,
        string sessionId,
        string startDate,
        string endDate,
        string applicationName,
        string channelName,
        string hostName,
        string reason,
        bool compressed,
        CancellationToken cancellationToken);

    /// <summary>
    /// As with DespatchSendAsync, the content arrives already Base64-encoded as a string.
    /// </summary>
    Task<string> SendAdisyonAsync(
        string endpoint,
        string sessionId,
        string adisyonId,
        string contentBase64,
        string applicationName,
        string channelName,
        string hostName,
        string reason,
        bool compressed,
        CancellationToken cancellationToken);
}
