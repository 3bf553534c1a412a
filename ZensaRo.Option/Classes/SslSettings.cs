/*
 * Holds the HTTPS options kept with the saved settings: whether SSL is on, the PFX path and
 * password, the domain, the port as text and the self-signed flag. Clone returns a new object with
 * every property copied; all are strings or bools, so edits to the copy never reach the original.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using ZensaRo.Api.Log;

namespace ZensaRo.Option.Classes
{
    [System.Serializable]
    public class SslSettings
    {
        public bool UseSSL { get; set; }
        public string CertificatePath { get; set; } = string.Empty;
        public string CertificatePassword { get; set; } = string.Empty;
        public string DomainName { get; set; } = string.Empty;
        public string HttpsPort { get; set; } = "443";
        public bool AutoGenerateSelfSigned { get; set; }
        
        public SslSettings Clone()
        {
            return new SslSettings
            {
                UseSSL = UseSSL,
                CertificatePath = CertificatePath,
                CertificatePassword = CertificatePassword,
                DomainName = DomainName,
                HttpsPort = HttpsPort,
                AutoGenerateSelfSigned = AutoGenerateSelfSigned
            };
        }
    }
}
