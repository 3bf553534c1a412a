/*
 * Session ids from authentication; on success the invoice id is set, and dispatch and adisyon may
 * be null.
 */
namespace ZensaRo.Application.Features.EDocumentIntegration.Authentication;

public class AuthenticateEDocumentIntegrationResponse
{
    public string EInvoiceSessionId { get; set; } = string.Empty;

    public string? EDispatchSessionId { get; set; }

    public string? EAdisyonSessionId { get; set; }
}
