namespace ZensaRo.Application.Features.EDocumentIntegration.Configuration;

/// <summary>
/// e-Belge servis endpoint adresleri.
/// Boş bırakılan değerler için BasicHttpsBindings.ini [EDM] içindeki adresler kullanılır.
/// </summary>
public class EDocumentIntegrationEndpointOptions
{
    public const string SectionName = "EDocumentIntegration:Endpoints";

    /// <summary>
    /// e-Fatura endpoint adresi. Boşsa BasicHttpsBindings.ini [EDM] EFaturaEndpointAddress kullanılır.
    /// </summary>
    public string EInvoice { get; set; } = string.Empty;

    /// <summary>
    /// e-İrsaliye endpoint adresi. Boşsa BasicHttpsBindings.ini [EDM] EIrsaliyeEndpointAddress kullanılır.
    /// </summary>
    public string EDispatch { get; set; } = string.Empty;

    /// <summary>
    /// e-Adisyon endpoint adresi. Boşsa BasicHttpsBindings.ini [EDM] EAdisyonEndpointAddress kullanılır.
    /// </summary>
    public string EAdisyon { get; set; } = string.Empty;
}
