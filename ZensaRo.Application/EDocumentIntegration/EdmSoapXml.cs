/*
 * Builds SOAP 1.1 request text by string concatenation: BuildRequestHeader produces a
 * REQUEST_HEADER block and BuildEnvelope wraps a body in s:Envelope and s:Body. Header values pass
 * through Escape, but the body given to BuildEnvelope is inserted verbatim, so it must already be
 * well-formed, escaped XML.
 */
using System;
using System.Security;

namespace ZensaRo.Application.EDocumentIntegration;

internal static class EdmSoapXml
{
    /// <summary>
    /// Null becomes empty; SecurityElement.Escape replaces &lt;, &gt;, &amp;, double quote and
    /// apostrophe with entities.
    /// </summary>
    public static string Escape(string? value) => SecurityElement.Escape(value ?? string.Empty) ?? string.Empty;

    public static string BuildEnvelope(string bodyInnerXml) =>
        "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\">\r\n" +
        "  <s:Body>\r\n" +
        "    " + bodyInnerXml + "\r\n" +
        "  </s:Body>\r\n" +
        "</s:Envelope>";

    public static string BuildRequestHeader(string sessionId, string applicationName, string channelName, string hostName, string reason, bool compressed)
    {
        // A fresh GUID per call, in hyphenated "D" form, so every header gets its own
        // CLIENT_TXN_ID.
        var clientTxnId = Guid.NewGuid().ToString("D");
        // UTC time to whole seconds, with no zone suffix.
        var actionDate = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss");
        var compressValue = compressed ? "Y" : "N";
        // A non-blank hostName wins; otherwise the first non-blank later candidate is used,
        // trimmed.
        var hostnameResolved = FirstNonEmpty(
                hostName,
                "HOST-EDMBILISIM-DEFAULT",
                "HOST-EDMBİLİŞİM-DEFAULT",
                Environment.MachineName,
                Environment.GetEnvironmentVariable("COMPUTERNAME"));
        return
            "<REQUEST_HEADER>\r\n" +
            $"  <SESSION_ID>{Escape(sessionId)}</SESSION_ID>\r\n" +
            $"  <CLIENT_TXN_ID>{Escape(clientTxnId)}</CLIENT_TXN_ID>\r\n" +
            $"  <ACTION_DATE>{Escape(actionDate)}</ACTION_DATE>\r\n" +
            $"  <REASON>{Escape(reason)}</REASON>\r\n" +
            $"  <APPLICATION_NAME>{Escape(applicationName)}</APPLICATION_NAME>\r\n" +
            $"  <HOSTNAME>{Escape(hostnameResolved)}</HOSTNAME>\r\n" +
            $"  <CHANNEL_NAME>{Escape(channelName)}</CHANNEL_NAME>\r\n" +
            $"  <COMPRESSED>{compressValue}</COMPRESSED>\r\n" +
            "</REQUEST_HEADER>";
    }

    private static string FirstNonEmpty(params string?[] values)
    {
        foreach (var value in values)
        {
            if (!string.IsNullOrWhiteSpace(value))
                return value.Trim();
        }

        return string.Empty;
    }
}
