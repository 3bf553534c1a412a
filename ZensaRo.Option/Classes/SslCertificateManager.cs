/*
 * Creates a self-signed RSA certificate for a domain, saves it as a password-protected PFX and
 * tries to have it trusted, then checks or reads such PFX files for the HTTPS server.
 * CreateSelfSignedCertificate builds the certificate with SAN, basic-constraints and key-usage extensions, writes
 * the PFX, and calls InstallCertificateToTrustedRoot. That method puts a public-only copy in the
 * LocalMachine Root store or, if that fails, in the CurrentUser one. ValidateCertificate and
 * GetCertificateInfo load the PFX back with the same password, and
 * RemoveCertificateFromTrustedRoot undoes the trust step by thumbprint in both stores. Every
 * outcome is reported through Logger.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using ZensaRo.Api.Log;

namespace ZensaRo.Option.Classes
{
    public static class SslCertificateManager
    {
        /// <summary>
        /// Self-signed SSL sertifikası oluşturur
        /// </summary>
        /// <param name="domainName">Domain adı</param>
        /// <param name="password">Sertifika şifresi</param>
        /// <param name="outputPath">Çıktı dosya yolu</param>
        /// <param name="validityYears">Geçerlilik süresi (yıl)</param>
        /// <returns>Oluşturulan sertifika dosya yolu</returns>
        public static string CreateSelfSignedCertificate(string domainName, string password, string outputPath, int validityYears = 5)
        {
            // Any failure below is logged and rethrown as one Exception whose message starts with
            // the creation-error text, with the original as inner exception. A failed trust step
            // is the one error that never reaches this catch.
            try
            {
                // Subject Alternative Names (SAN) oluştur
                var sanBuilder = new SubjectAlternativeNameBuilder();
                // The SAN list lets the certificate match the domain, localhost and both loopback
                // addresses, so the same PFX works whichever of these names the browser uses.
                sanBuilder.AddDnsName(domainName);
                sanBuilder.AddDnsName("localhost");
                sanBuilder.AddIpAddress(IPAddress.Parse("127.0.0.1"));
                sanBuilder.AddIpAddress(IPAddress.IPv6Loopback);
                
                // Network.BaseAddress'teki IP adresini de ekle
                if (!string.IsNullOrEmpty(Network.BaseAddress) && Network.BaseAddress != "localhost")
                {
                    try
                    {
                        // Network.BaseAddress is added only if it parses as an IP address; a host
                        // name there makes Parse throw, and the empty catch skips it so creation
                        // goes on.
                        sanBuilder.AddIpAddress(IPAddress.Parse(Network.BaseAddress));
                    }
                    catch { /* Geçersiz IP adresi yoksa görmezden gel */ }
                }

                // Distinguished Name (DN) oluştur
                var distinguishedName = new X500DistinguishedName(
                    $"CN={domainName}, O=Sample Labs, OU=IT"
                );

                using var rsa = RSA.Create(2048);
                var request = new CertificateRequest(
                    distinguishedName,
                    rsa,
                    HashAlgorithmName.SHA256,
                    RSASignaturePadding.Pkcs1
                );

                // Basic Constraints: CA olmayan sertifika
                request.CertificateExtensions.Add(
                    new X509BasicConstraintsExtension(false, false, 0, true)
                );

                // The basic-constraints extension just above marks the certificate as an end
                // entity, not a CA, and is critical. Key usage here is critical too: it allows
                // only digital signature and key encipherment for TLS.
                request.CertificateExtensions.Add(
                    new X509KeyUsageExtension(
                        X509KeyUsageFlags.DigitalSignature |
                        X509KeyUsageFlags.KeyEncipherment,
                        true
                    )
                );

                // Enhanced Key Usage: Server Authentication
                request.CertificateExtensions.Add(
                    new X509EnhancedKeyUsageExtension(
                        new OidCollection
                        {
                            new Oid("1.3.6.1.5.5.7.3.1"), // Server Authentication
                            new Oid("1.3.6.1.5.5.7.3.2")  // Client Authentication
                        },
                        false
                    )
                );

                // Subject Alternative Name ekle
                request.CertificateExtensions.Add(sanBuilder.Build());

                // Subject Key Identifier ekle
                request.CertificateExtensions.Add(
                    new X509SubjectKeyIdentifierExtension(request.PublicKey, false)
                );

                // Sertifikayı oluştur
                var certificate = request.CreateSelfSigned(
                    DateTimeOffset.Now.AddDays(-1),
                    DateTimeOffset.Now.AddYears(validityYears)
                );

                // Friendly name ekle (Windows only: other platforms refuse to set it)
                if (OperatingSystem.IsWindows())
                    certificate.FriendlyName = $"Sample Labs Certificate - {domainName}";

                // PFX formatında export et
                var pfxBytes = certificate.Export(X509ContentType.Pfx, password);

                // Dosyaya yaz
                File.WriteAllBytes(outputPath, pfxBytes);

                // Sertifikayı Trusted Root CA deposuna ekle
                try
                {
                    // Trust is attempted only after the PFX is on disk. A failure here is logged
                    // with manual import steps instead of being thrown, so the method still
                    // returns the path of a usable but untrusted certificate.
                    InstallCertificateToTrustedRoot(certificate);
                    Logger.Write("✓ Sertifika Trusted Root CA deposuna eklendi");
                }
                catch (Exception installEx)
                {
                    Logger.Write($"⚠ Sertifika Trusted Root CA deposuna eklenemedi: {installEx.Message}");
                    Logger.Write($"  Manuel olarak eklemek için:");
                    Logger.Write($"  1. certmgr.msc açın");
                    Logger.Write($"  2. Trusted Root Certification Authorities > Certificates");
                    Logger.Write($"  3. Sağ tık > All Tasks > Import");
                    Logger.Write($"  4. {outputPath} dosyasını seçin");
                }

                Logger.Write($"Self-signed SSL sertifikası oluşturuldu: {outputPath}");
                Logger.Write($"  • Domain: {domainName}");
                Logger.Write($"  • Geçerlilik: {validityYears} yıl");
                // NotBefore was set one day in the past, so a certificate made now already passes
                // ValidateCertificate's start check. NotAfter is validityYears from now, for
                // example five years with the default.
                Logger.Write($"  • Başlangıç: {certificate.NotBefore}");
                Logger.Write($"  • Bitiş: {certificate.NotAfter}");
                // This thumbprint is the value RemoveCertificateFromTrustedRoot takes to undo the
                // trust step.
                Logger.Write($"  • Thumbprint: {certificate.Thumbprint}");

                return outputPath;
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                // Callers always see a plain Exception here; the original stays as InnerException
                // and has already been written by Logger.WriteException.
                throw new Exception($"Sertifika oluşturma hatası: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Sertifikayı Trusted Root CA deposuna ekler (Local Machine veya Current User)
        /// </summary>
        /// <param name="certificate">Eklenecek sertifika</param>
        private static void InstallCertificateToTrustedRoot(X509Certificate2 certificate)
        {
            // Önce Local Machine store'a eklemeyi dene (daha yaygın)
            try
            {
                // LocalMachine Root is tried first. Opening it for writing usually needs
                // administrator rights, and any exception only logs and falls through to the
                // CurrentUser store.
                using var store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
                store.Open(OpenFlags.ReadWrite);
                
                // Eski sertifikaları temizle
                var existingCerts = store.Certificates.Find(X509FindType.FindByThumbprint, certificate.Thumbprint, false);
                // Entries with the same thumbprint are removed before the add, so repeating the
                // install for the same certificate leaves one copy. Each new certificate has a new
                // key and thumbprint, so it is added beside any earlier ones.
                foreach (var existingCert in existingCerts)
                {
                    store.Remove(existingCert);
                }
                
                // Sertifikayı public key olarak ekle (private key zaten pfx içinde var)
                var publicKeyBytes = certificate.Export(X509ContentType.Cert);
                // Only the public part, exported as DER, goes into the Root store; the private key
                // stays in the PFX file.
                var publicCert = new X509Certificate2(publicKeyBytes);
                store.Add(publicCert);
                
                store.Close();
                Logger.Write("  ✓ LocalMachine\\Root store'a eklendi");
                // Success in LocalMachine returns at once, so the CurrentUser store is touched
                // only after a LocalMachine failure.
                return;
            }
            catch (Exception localEx)
            {
                Logger.Write($"  ✗ LocalMachine\\Root store'a eklenemedi: {localEx.Message}");
            }

            // Local Machine başarısız olursa Current User store'a ekle
            try
            {
                // Same remove-then-add steps against the per-user Root store. If this also fails,
                // the wrapped exception goes to CreateSelfSignedCertificate, which logs the manual
                // steps instead.
                using var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadWrite);
                
                // Eski sertifikaları temizle
                var existingCerts = store.Certificates.Find(X509FindType.FindByThumbprint, certificate.Thumbprint, false);
                foreach (var existingCert in existingCerts)
                {
                    store.Remove(existingCert);
                }
                
                // Sertifikayı public key olarak ekle
                var publicKeyBytes = certificate.Export(X509ContentType.Cert);
                var publicCert = new X509Certificate2(publicKeyBytes);
                store.Add(publicCert);
                
                store.Close();
                Logger.Write("  ✓ CurrentUser\\Root store'a eklendi");
            }
            catch (Exception userEx)
            {
                throw new Exception($"Sertifika Trusted Root'a eklenemedi: {userEx.Message}", userEx);
            }
        }

        /// <summary>
        /// Sertifikayı Trusted Root CA deposundan kaldırır
        /// </summary>
        public static void RemoveCertificateFromTrustedRoot(string thumbprint)
        {
            // Both stores are tried independently and each failure is swallowed, so missing rights
            // on LocalMachine still let the CurrentUser copy be removed. A thumbprint with no
            // match removes and logs nothing.
            try
            {
                // Local Machine store'dan kaldır
                try
                {
                    using var store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
                    store.Open(OpenFlags.ReadWrite);
                    
                    var certs = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
                    foreach (var cert in certs)
                    {
                        store.Remove(cert);
                        Logger.Write($"Sertifika LocalMachine\\Root'tan kaldırıldı: {cert.Subject}");
                    }
                    
                    store.Close();
                }
                catch { }

                // Current User store'dan kaldır
                try
                {
                    using var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
                    store.Open(OpenFlags.ReadWrite);
                    
                    var certs = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
                    foreach (var cert in certs)
                    {
                        store.Remove(cert);
                        Logger.Write($"Sertifika CurrentUser\\Root'tan kaldırıldı: {cert.Subject}");
                    }
                    
                    store.Close();
                }
                catch { }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        /// <summary>
        /// Sertifikayı doğrular
        /// </summary>
        public static bool ValidateCertificate(string certificatePath, string password, out string errorMessage)
        {
            // errorMessage stays empty on success and otherwise holds the text of the first failed
            // check. The method reports every problem by returning false instead of throwing.
            errorMessage = string.Empty;

            try
            {
                if (!File.Exists(certificatePath))
                {
                    errorMessage = "Sertifika dosyası bulunamadı.";
                    return false;
                }

                // Loading needs the right password: a wrong one or a damaged file throws, and the
                // catch turns that into false with the exception text. The using disposes this
                // copy before returning.
                using var certificate = new X509Certificate2(certificatePath, password);

                // Sertifika geçerlilik kontrolü
                if (certificate.NotBefore > DateTime.Now)
                {
                    errorMessage = "Sertifika henüz geçerli değil.";
                    return false;
                }

                // Checks run in order: not yet valid, expired, then no private key, and only the
                // first failure is reported. NotBefore and NotAfter are local times, compared with
                // DateTime.Now.
                if (certificate.NotAfter < DateTime.Now)
                {
                    errorMessage = "Sertifikanın geçerlilik süresi dolmuş.";
                    return false;
                }

                // Private key kontrolü
                if (!certificate.HasPrivateKey)
                {
                    // A private key is required because StartAsync runs this check before binding
                    // the certificate to the HTTPS port.
                    errorMessage = "Sertifika özel anahtar içermiyor.";
                    return false;
                }

                Logger.Write($"Sertifika doğrulandı: {certificate.Subject}");
                Logger.Write($"  • Geçerlilik: {certificate.NotBefore} - {certificate.NotAfter}");
                Logger.Write($"  • Düzenleyen: {certificate.Issuer}");

                return true;
            }
            catch (Exception ex)
            {
                errorMessage = $"Sertifika doğrulama hatası: {ex.Message}";
                Logger.WriteException(ex);
                return false;
            }
        }

        /// <summary>
        /// Sertifika bilgilerini okur
        /// </summary>
        public static X509Certificate2 GetCertificateInfo(string certificatePath, string password)
        {
            try
            {
                // Returns null both when the file is missing and when loading fails, a wrong
                // password included. A non-null result is a new certificate object that the caller
                // should dispose.
                if (!File.Exists(certificatePath))
                    return null;

                return new X509Certificate2(certificatePath, password);
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                return null;
            }
        }
    }
}
