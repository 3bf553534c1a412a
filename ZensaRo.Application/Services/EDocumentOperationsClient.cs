/*
 * Wraps each e-document operation in a SOAP request. Every public method builds the shared request
 * header from the session id and client details, adds its own escaped elements, and passes the
 * inner body to PostSoapAsync. PostSoapAsync puts that body in an envelope, maps the operation
 * name to a SOAPAction through ResolveSoapAction, posts it, and returns the raw response for the
 * caller to parse. A session id from the login client must be obtained first and passed into every
 * call. No state is kept between calls apart from the shared HttpClient.
 */
using System.Net.Http;
using System.Text;
using ZensaRo.Application.EDocumentIntegration;
using ZensaRo.Application.Interfaces;

namespace ZensaRo.Application.Services;

public class EDocumentOperationsClient : IEDocumentOperationsClient
{
    private readonly HttpClient _httpClient;

    public EDocumentOperationsClient(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    /// <summary>
    /// invoiceHeaderXml is inserted as-is, without escaping, so it must already be a well-formed
    /// fragment. The receiver and invoice identifiers go into attributes, and the base64 content is
    /// escaped.
    /// </summary>
    public Task<string> SendInvoiceAsync(string endpoint, string sessionId, string receiverVkn, string receiverAlias, string invoiceId, string invoiceUuid, string invoiceHeaderXml, string contentBase64, string applicationName, string channelName, string hostName, string reason, bool compressed, CancellationToken cancellationToken)
    {
        var header = EdmSoapXml.BuildRequestHeader(sessionId, applicationName, channelName, hostName, reason, compressed);
        var body = $"""
<tem:SendInvoiceRequest xmlns:tem="http://tempuri.org/">
  {header}
  <RECEIVER vkn="{EdmSoapXml.Escape(receiverVkn)}" alias="{EdmSoapXml.Escape(receiverAlias)}" />
  <INVOICE ID="{EdmSoapXml.Escape(invoiceId)}" UUID="{EdmSoapXml.Escape(invoiceUuid)}">
    {invoiceHeaderXml}
    <CONTENT>{EdmSoapXml.Escape(contentBase64)}</CONTENT>
  </INVOICE>
</tem:SendInvoiceRequest>
""";

        return PostSoapAsync(endpoint, "SendInvoice", body, cancellationToken);
    }

    /// <summary>
    /// Filters left null or blank are left out entirely rather than sent empty, so the service sees
    /// only the filters the caller gave.
    /// </summary>
    public Task<string> GetInvoiceListAsync(string endpoint, string sessionId, string? direction, string? startDate, string? endDate, string? sender, string? id, string? isArchived, string? connectorStatusDescription, string applicationName, string channelName, string hostName, string reason, bool compressed, CancellationToken cancellationToken)
    {
        var header = EdmSoapXml.BuildRequestHeader(sessionId, applicationName, channelName, hostName, reason, compressed);
        var body = $"""
<tem:GetInvoiceList xmlns:tem="http://tempuri.org/">
  {header}
  {OptionalElement("DIRECTION", direction)}
  {OptionalElement("START_DATE", startDate)}
  {OptionalElement("END_DATE", endDate)}
  {OptionalElement("SENDER", sender)}
  {OptionalElement("ID", id)}
  {OptionalElement("ISARCHIVED", isArchived)}
  {OptionalElement("CONNECTORSTATUSDESCRIPTION", connectorStatusDescription)}
</tem:GetInvoiceList>
""";

        return PostSoapAsync(endpoint, "GetInvoiceList", body, cancellationToken);
    }

    /// <summary>
    /// Uses the same filters and layout as GetInvoiceListAsync, but under the GetInvoiceListNew
    /// element and its own SOAP action.
    /// </summary>
    public Task<string> GetInvoiceListNewAsync(string endpoint, string sessionId, string? direction, string? startDate, string? endDate, string? sender, string? id, string? isArchived, string? connectorStatusDescription, string applicationName, string channelName, string hostName, string reason, bool compressed, CancellationToken cancellationToken)
    {
        var header = EdmSoapXml.BuildRequestHeader(sessionId, applicationName, channelName, hostName, reason, compressed);
        var body = $"""
<tem:GetInvoiceListNew xmlns:tem="http://tempuri.org/">
  {header}
  {OptionalElement("DIRECTION", direction)}
  {OptionalElement("START_DATE", startDate)}
  {OptionalElement("END_DATE", endDate)}
  {OptionalElement("SENDER", sender)}
  {OptionalElement("ID", id)}
  {OptionalElement("ISARCHIVED", isArchived)}
  {OptionalElement("CONNECTORSTATUSDESCRIPTION", connectorStatusDescription)}
</tem:GetInvoiceListNew>
""";

        return PostSoapAsync(endpoint, "GetInvoiceListNew", body, cancellationToken);
    }

    /// <summary>
    /// This request is posted with the SOAP action GetInvoiceStatusRequest, through the mapping in
    /// ResolveSoapAction.
    /// </summary>
    public Task<string> CheckInvoiceNoAsync(string endpoint, string sessionId, string invoiceId, string applicationName, string channelName, string hostName, string reason, bool compressed, CancellationToken cancellationToken)
    {
        var header = EdmSoapXml.BuildRequestHeader(sessionId, applicationName, channelName, hostName, reason, compressed);
        var body = $"""
<tem:CheckInvoiceNo xmlns:tem="http://tempuri.org/">
  {header}
  <INVOICE>
    <ID>{EdmSoapXml.Escape(invoiceId)}</ID>
  </INVOICE>
</tem:CheckInvoiceNo>
""";

        return PostSoapAsync(endpoint, "CheckInvoiceNo", body, cancellationToken);
    }

    /// <summary>
    /// Unlike the other methods, the caller supplies the SOAP action. It still passes through
    /// ResolveSoapAction, so a value that is not in the table gets Request appended.
    /// </summary>
    public Task<string> SendInvoiceResponseWithServerSignAsync(string endpoint, string sessionId, string soapAction, string status, IReadOnlyList<string> invoiceIds, IReadOnlyList<string>? descriptions, string applicationName, string channelName, string hostName, string reason, bool compressed, CancellationToken cancellationToken)
    {
        var header = EdmSoapXml.BuildRequestHeader(sessionId, applicationName, channelName, hostName, reason, compressed);
        var sb = new StringBuilder();
        sb.Append("<tem:SendInvoiceResponseWithServerSign xmlns:tem=\"http://tempuri.org/\">");
        sb.Append(header);
        // The elements come in a fixed order: STATUS, then one INVOICE per id, then any
        // DESCRIPTION elements. An empty id list sends no INVOICE elements, and descriptions are
        // not paired with ids.
        sb.Append("<STATUS>").Append(EdmSoapXml.Escape(status)).Append("</STATUS>");
        foreach (var id in invoiceIds)
        {
            sb.Append("<INVOICE><ID>").Append(EdmSoapXml.Escape(id)).Append("</ID></INVOICE>");
        }

        if (descriptions != null)
        {
            foreach (var d in descriptions)
            {
                sb.Append("<DESCRIPTION>").Append(EdmSoapXml.Escape(d)).Append("</DESCRIPTION>");
            }
        }

        sb.Append("</tem:SendInvoiceResponseWithServerSign>");

        return PostSoapAsync(endpoint, soapAction, sb.ToString(), cancellationToken);
    }

    /// <summary>
    /// The archive action text is escaped into ACTION, and each request covers a single invoice id.
    /// </summary>
    public Task<string> ArchiveInvoiceAsync(string endpoint, string sessionId, string archiveAction, string invoiceId, string applicationName, string channelName, string hostName, string reason, bool compressed, CancellationToken cancellationToken)
    {
        var header = EdmSoapXml.BuildRequestHeader(sessionId, applicationName, channelName, hostName, reason, compressed);
        var body = $"""
<tem:ArchiveInvoice xmlns:tem="http://tempuri.org/">
  {header}
  <ACTION>{EdmSoapXml.Escape(archiveAction)}</ACTION>
  <INVOICE>
    <ID>{EdmSoapXml.Escape(invoiceId)}</ID>
  </INVOICE>
</tem:ArchiveInvoice>
""";

        return PostSoapAsync(endpoint, "ArchiveInvoice", body, cancellationToken);
    }

    public Task<string> InvoiceCancelAsync(string endpoint, string sessionId, string invoiceId, string? uuid, string applicationName, string channelName, string hostName, string reason, bool compressed, CancellationToken cancellationToken)
    {
        var header = EdmSoapXml.BuildRequestHeader(sessionId, applicationName, channelName, hostName, reason, compressed);
        // A blank uuid leaves out the UUID element, so INVOICE holds only ID.
        var uuidNode = string.IsNullOrWhiteSpace(uuid) ? string.Empty : "<UUID>" + EdmSoapXml.Escape(uuid) + "</UUID>";

        var body = $"""
<tem:InvoiceCancel xmlns:tem="http://tempuri.org/">
  {header}
  <INVOICE>
    <ID>{EdmSoapXml.Escape(invoiceId)}</ID>
    {uuidNode}
  </INVOICE>
</tem:InvoiceCancel>
""";

        // This request is posted as CancelInvoiceRequest rather than InvoiceCancelRequest, because
        // of the mapping in ResolveSoapAction.
        return PostSoapAsync(endpoint, "InvoiceCancel", body, cancellationToken);
    }

    public Task<string> GetBalanceAsync(string endpoint, string sessionId, string applicationName, string channelName, string hostName, string reason, bool compressed, CancellationToken cancellationToken)
    {
        var header = EdmSoapXml.BuildRequestHeader(sessionId, applicationName, channelName, hostName, reason, compressed);
        // The body is built by concatenation and holds only the header inside GetBalance.
        var body = "<tem:GetBalance xmlns:tem=\"http://tempuri.org/\">\r\n  " + header + "\r\n</tem:GetBalance>";

        return PostSoapAsync(endpoint, "GetBalance", body, cancellationToken);
    }

    public Task<string> GetDespatchListAsync(string endpoint, string sessionId, string? startDate, string? endDate, string? direction, string applicationName, string channelName, string hostName, string reason, bool compressed, CancellationToken cancellationToken)
    {
        var header = EdmSoapXml.BuildRequestHeader(sessionId, applicationName, channelName, hostName, reason, compressed);
        // As in the invoice lists, a blank date or direction filter is left out rather than sent
        // empty.
        var body = $"""
<tem:GetDespatchList xmlns:tem="http://tempuri.org/">
  {header}
  {OptionalElement("START_DATE", startDate)}
  {OptionalElement("END_DATE", endDate)}
  {OptionalElement("DIRECTION", direction)}
</tem:GetDespatchList>
""";

        return PostSoapAsync(endpoint, "GetDespatchList", body, cancellationToken);
    }

    public Task<string> DespatchSendAsync(string endpoint, string sessionId, string despatchId, string despatchUuid, string contentBase64, string applicationName, string channelName, string hostName, string reason, bool compressed, CancellationToken cancellationToken)
    {
        var header = EdmSoapXml.BuildRequestHeader(sessionId, applicationName, channelName, hostName, reason, compressed);
        // The ID, UUID and base64 content are always sent and always escaped; none of them is
        // optional here.
        var body = $"""
<tem:DespatchSend xmlns:tem="http://tempuri.org/">
  {header}
  <DESPATCH>
    <ID>{EdmSoapXml.Escape(despatchId)}</ID>
    <UUID>{EdmSoapXml.Escape(despatchUuid)}</UUID>
    <CONTENT>{EdmSoapXml.Escape(contentBase64)}</CONTENT>
  </DESPATCH>
</tem:DespatchSend>
""";

        return PostSoapAsync(endpoint, "DespatchSend", body, cancellationToken);
    }

    public Task<string> UserCheckAsync(string endpoint, string sessionId, string vknOrTckn, string applicationName, string channelName, string hostName, string reason, bool compressed, CancellationToken cancellationToken)
    {
        var header = EdmSoapXml.BuildRequestHeader(sessionId, applicationName, channelName, hostName, reason, compressed);
        // The identifier is escaped and sent inside USER/IDENTIFIER, with no check on its length
        // or format.
        var body = $"""
<tem:UserCheck xmlns:tem="http://tempuri.org/">
  {header}
  <USER>
    <IDENTIFIER>{EdmSoapXml.Escape(vknOrTckn)}</IDENTIFIER>
  </USER>
</tem:UserCheck>
""";

        return PostSoapAsync(endpoint, "UserCheck", body, cancellationToken);
    }

    public Task<string> GetAdisyonAsync(string endpoint, string sessionId, string? startDate, string? endDate, string applicationName, string channelName, string hostName, string reason, bool compressed, CancellationToken cancellationToken)
    {
        var header = EdmSoapXml.BuildRequestHeader(sessionId, applicationName, channelName, hostName, reason, compressed);
        // The date filters are optional; with both left blank, the body holds only the header.
        var body = $"""
<tem:GetAdisyon xmlns:tem="http://tempuri.org/">
  {header}
  {OptionalElement("START_DATE", startDate)}
  {OptionalElement("END_DATE", endDate)}
</tem:GetAdisyon>
""";

        return PostSoapAsync(endpoint, "GetAdisyon", body, cancellationToken);
    }

    public Task<string> SendAdisyonAsync(string endpoint, string sessionId, string adisyonId, string contentBase64, string applicationName, string channelName, string hostName, string reason, bool compressed, CancellationToken cancellationToken)
    {
        var header = EdmSoapXml.BuildRequestHeader(sessionId, applicationName, channelName, hostName, reason, compressed);
        // The ID and base64 content are escaped and nested inside ADISYON.
        var body = $"""
<tem:SendAdisyon xmlns:tem="http://tempuri.org/">
  {header}
  <ADISYON>
    <ID>{EdmSoapXml.Escape(adisyonId)}</ID>
    <CONTENT>{EdmSoapXml.Escape(contentBase64)}</CONTENT>
  </ADISYON>
</tem:SendAdisyon>
""";

        return PostSoapAsync(endpoint, "SendAdisyon", body, cancellationToken);
    }

    /// <summary>
    /// Null or whitespace values give an empty string, which leaves only a blank line in the
    /// raw-string templates. Other values are escaped but not trimmed, so " X " is sent with its
    /// spaces.
    /// </summary>
    private static string OptionalElement(string name, string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return string.Empty;
        }

        return $"<{name}>{EdmSoapXml.Escape(value)}</{name}>";
    }

    private async Task<string> PostSoapAsync(string endpoint, string soapAction, string innerBodyXml, CancellationToken cancellationToken)
    {
        // The envelope is added here, so the public methods build only the operation element.
        var soapXml = EdmSoapXml.BuildEnvelope(innerBodyXml);
        using var content = new StringContent(soapXml, Encoding.UTF8, "text/xml");
        using var request = new HttpRequestMessage(HttpMethod.Post, endpoint)
        {
            Content = content
        };

        // Example: SendInvoice is sent as SendInvoiceRequest, and GetBalance as GetBalanceRequest.
        request.Headers.TryAddWithoutValidation("SOAPAction", ResolveSoapAction(soapAction));

        using var response = await _httpClient.SendAsync(request, cancellationToken);
        // The body is read before the status check so that a failure can quote it.
        var responseBody = await response.Content.ReadAsStringAsync(cancellationToken);

        if (!response.IsSuccessStatusCode)
        {
            // The message names the operation rather than the mapped SOAP action, and keeps at
            // most 500 characters of the body.
            throw new InvalidOperationException($"SOAP '{soapAction}' failed: HTTP {(int)response.StatusCode} {response.ReasonPhrase}. Body: {Truncate(responseBody, 500)}");
        }

        // The body is returned unparsed, and a SOAP fault that arrives with a success status is
        // not detected here.
        return responseBody;
    }

    private static string Truncate(string s, int max)
        => s.Length <= max ? s : s[..max] + "...";

    private static string ResolveSoapAction(string operationName)
    {
        // Six operations have action names that differ from their own names. Every other name,
        // including unknown ones, becomes the name plus Request; for example, GetDespatchList maps
        // to GetDespatchListRequest.
        return operationName switch
        {
            "SendInvoice" => "SendInvoiceRequest",
            "SendInvoiceResponseWithServerSign" => "SendInvoiceResponseWithServerSignRequest",
            "ArchiveInvoice" => "ArchiveInvoiceRequest",
            "InvoiceCancel" => "CancelInvoiceRequest",
            "UserCheck" => "CheckUserRequest",
            "CheckInvoiceNo" => "GetInvoiceStatusRequest",
            _ => operationName + "Request"
        };
    }
}
