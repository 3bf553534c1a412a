/*
 * Logs in to the document services over SOAP and returns the session id. The e-invoice and
 * e-dispatch logins build a LoginRequest for each host name and pass it to
 * LoginWithHostFallbackAsync. That method tries the requested host name and then two built-in
 * defaults, moving on only when a failure looks like a host-name fault. The e-adisyon login posts
 * a simpler envelope once. Every attempt goes through ExecuteSoapLoginAsync, which posts the XML
 * and parses SESSION_ID out of a successful response.
 */
using System.Net.Http;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using ZensaRo.Application.Interfaces;

namespace ZensaRo.Application.Services;

public class EDocumentAuthenticationClient : IEDocumentAuthenticationClient
{
    private readonly HttpClient _httpClient;

    public EDocumentAuthenticationClient(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    /// <summary>
    /// The body is rebuilt for each host candidate, so every retry gets a new transaction id and
    /// timestamp.
    /// </summary>
    public Task<string> LoginEInvoiceAsync(
        string endpoint,
        string userName,
        string password,
        string secretKey,
        string applicationName,
        string channelName,
        string hostName,
        string reason,
        bool compressed,
        CancellationToken cancellationToken)
    {
        return LoginWithHostFallbackAsync(
            endpoint,
            "LoginRequest",
            hostName,
            host => BuildLoginRequestBody(userName, password, secretKey, applicationName, channelName, host, reason, compressed),
            cancellationToken);
    }

    /// <summary>
    /// Sends exactly the same request as LoginEInvoiceAsync; only the endpoint the caller passes
    /// decides which service is reached.
    /// </summary>
    public Task<string> LoginEDispatchAsync(
        string endpoint,
        string userName,
        string password,
        string secretKey,
        string applicationName,
        string channelName,
        string hostName,
        string reason,
        bool compressed,
        CancellationToken cancellationToken)
    {
        return LoginWithHostFallbackAsync(
            endpoint,
            "LoginRequest",
            hostName,
            host => BuildLoginRequestBody(userName, password, secretKey, applicationName, channelName, host, reason, compressed),
            cancellationToken);
    }

    public Task<string> LoginEAdisyonAsync(
        string endpoint,
        string userName,
        string password,
        CancellationToken cancellationToken)
    {
        // This envelope has no request header, so it carries no host name and the login is tried
        // only once.
        var soapXml = $"""
            <s:Envelope xmlns:s="http://schemas.xmlsoap.org/soap/envelope/">
              <s:Body>
                <Login xmlns="http://tempuri.org/">
                  <USER_NAME>{XmlEscape(userName)}</USER_NAME>
                  <PASSWORD>{XmlEscape(password)}</PASSWORD>
                </Login>
              </s:Body>
            </s:Envelope>
            """;

        return ExecuteSoapLoginAsync(endpoint, soapXml, "http://tempuri.org/IEAdisyonEDM/Login", cancellationToken);
    }

    /// <summary>
    /// Any non-success status becomes an InvalidOperationException. LoginWithHostFallbackAsync
    /// reads that exception's message to decide whether to try the next host name.
    /// </summary>
    private async Task<string> ExecuteSoapLoginAsync(
        string endpoint,
        string soapXml,
        string soapAction,
        CancellationToken cancellationToken)
    {
        using var content = new StringContent(soapXml, Encoding.UTF8, "text/xml");
        using var request = new HttpRequestMessage(HttpMethod.Post, endpoint)
        {
            Content = content
        };

        request.Headers.TryAddWithoutValidation("SOAPAction", soapAction);

        using var response = await _httpClient.SendAsync(request, cancellationToken);
        // The body is read before the status check so that it can be quoted in the error.
        var responseBody = await response.Content.ReadAsStringAsync(cancellationToken);

        if (!response.IsSuccessStatusCode)
        {
            // The password and secret key are masked before the request is quoted, and both the
            // request and the body are cut to 800 characters.
            throw new InvalidOperationException(
                $"SOAP login failed with HTTP {(int)response.StatusCode}: {response.ReasonPhrase}. Request: {Truncate(MaskSecrets(soapXml), 800)} Body: {Truncate(responseBody, 800)}");
        }

        return ExtractSessionId(responseBody);
    }

    private async Task<string> LoginWithHostFallbackAsync(
        string endpoint,
        string soapAction,
        string? requestedHostName,
        Func<string, string> buildBody,
        CancellationToken cancellationToken)
    {
        // The list always holds at least the two defaults, so the loop runs at least once.
        // Example: a requested name of " MYHOST " gives MYHOST, then the ASCII default, then the
        // dotted default.
        var hostCandidates = BuildHostCandidates(requestedHostName);
        InvalidOperationException? last = null;

        foreach (var host in hostCandidates)
        {
            // Only host-name faults are caught and retried. Any other exception, including a
            // missing SESSION_ID or a body that is not XML, leaves the loop at once.
            try
            {
                var soapXml = buildBody(host);
                return await ExecuteSoapLoginAsync(endpoint, soapXml, soapAction, cancellationToken);
            }
            catch (InvalidOperationException ex) when (IsHostNameFault(ex.Message))
            {
                last = ex;
            }
        }

        if (last != null)
        {
            // The message lists every host name tried and wraps the last failure.
            throw new InvalidOperationException(
                $"HOSTNAME doğrulaması başarısız. Denenen HOSTNAME değerleri: {string.Join(", ", hostCandidates)}. Son hata: {last.Message}",
                last);
        }

        throw new InvalidOperationException("SOAP login failed for unknown reason.");
    }

    private static string BuildLoginRequestBody(
        string userName,
        string password,
        string secretKey,
        string applicationName,
        string channelName,
        string hostName,
        string reason,
        bool compressed)
    {
        var actionDate = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
        var clientTxnId = Guid.NewGuid().ToString();
        var compressedFlag = compressed ? "Y" : "N";
        // Host names taken from the candidate list are never blank, so the host name passed in is
        // used, trimmed. The later values apply only when a blank name is passed.
        var effectiveHostName = FirstNonEmpty(
            hostName,
            "HOST-EDMBİLİŞİM-DEFAULT",
            "HOST-EDMBILISIM-DEFAULT",
            Environment.MachineName,
            Environment.GetEnvironmentVariable("COMPUTERNAME"));

        // SESSION_ID is sent as 0 because no session exists yet.
        var soapXml = $"""
            <s:Envelope xmlns:s="http://schemas.xmlsoap.org/soap/envelope/">
              <s:Body>
                <tem:LoginRequest xmlns:tem="http://tempuri.org/">
                  <REQUEST_HEADER>
                    <SESSION_ID>0</SESSION_ID>
                    <CLIENT_TXN_ID>{XmlEscape(clientTxnId)}</CLIENT_TXN_ID>
                    <ACTION_DATE>{XmlEscape(actionDate)}</ACTION_DATE>
                    <REASON>{XmlEscape(reason)}</REASON>
                    <APPLICATION_NAME>{XmlEscape(applicationName)}</APPLICATION_NAME>
                    <HOSTNAME>{XmlEscape(effectiveHostName)}</HOSTNAME>
                    <CHANNEL_NAME>{XmlEscape(channelName)}</CHANNEL_NAME>
                    <COMPRESSED>{compressedFlag}</COMPRESSED>
                  </REQUEST_HEADER>
                  <USER_NAME>{XmlEscape(userName)}</USER_NAME>
                  <PASSWORD>{XmlEscape(password)}</PASSWORD>
                  <SECRET_KEY>{XmlEscape(secretKey)}</SECRET_KEY>
                </tem:LoginRequest>
              </s:Body>
            </s:Envelope>
            """;

        return soapXml;
    }

    private static string ExtractSessionId(string xml)
    {
        // Elements are matched by local name only, so the first SESSION_ID anywhere in the
        // response wins whatever its namespace.
        var doc = XDocument.Parse(xml);
        var sessionId = doc.Descendants()
            .FirstOrDefault(x => x.Name.LocalName == "SESSION_ID")
            ?.Value
            ?.Trim();

        if (string.IsNullOrWhiteSpace(sessionId))
        {
            throw new InvalidOperationException("SOAP response does not contain SESSION_ID.");
        }

        return sessionId;
    }

    private static string XmlEscape(string value)
    {
        // SecurityElement.Escape turns <, >, &, quote and apostrophe into entities and returns
        // null for null input, which becomes an empty string here.
        return SecurityElement.Escape(value) ?? string.Empty;
    }

    private static string MaskSecrets(string xml)
    {
        if (string.IsNullOrEmpty(xml)) return xml;
        // The lazy pattern with Singleline masks each PASSWORD or SECRET_KEY value, even across
        // line breaks. The backreference makes each closing tag match its opening tag.
        return Regex.Replace(xml, "<(PASSWORD|SECRET_KEY)>.*?</\\1>", "<$1>***</$1>", RegexOptions.Singleline);
    }

    private static string Truncate(string s, int max)
    {
        if (string.IsNullOrEmpty(s)) return s;
        // Example: with a max of 800, a 1000-character string becomes its first 800 characters
        // plus three dots.
        return s.Length <= max ? s : s.Substring(0, max) + "...";
    }

    private static string FirstNonEmpty(params string?[] values)
    {
        foreach (var value in values)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                return value.Trim();
            }
        }

        return string.Empty;
    }

    private static List<string> BuildHostCandidates(string? requestedHostName)
    {
        // Blank entries are dropped, the rest are trimmed, and duplicates are removed ignoring
        // case, so a requested name equal to a default is tried once.
        var candidates = new[]
            {
                requestedHostName,
                "HOST-EDMBILISIM-DEFAULT",
                "HOST-EDMBİLİŞİM-DEFAULT"
            }
            .Where(v => !string.IsNullOrWhiteSpace(v))
            .Select(v => v!.Trim())
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();

        return candidates;
    }

    private static bool IsHostNameFault(string message)
    {
        // The whole exception message is searched, including the quoted body, for 10008 or the
        // Turkish host-name phrase.
        return message.Contains("10008", StringComparison.OrdinalIgnoreCase)
               || message.Contains("HOSTNAME verilmeli", StringComparison.OrdinalIgnoreCase);
    }
}
