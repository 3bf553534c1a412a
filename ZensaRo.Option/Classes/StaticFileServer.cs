/*
 * Serves the files of one folder over HTTP or HTTPS with HttpListener, sending unknown
 * extensionless paths to index.html for a client-side router. For HTTPS, StartAsync first
 * validates the PFX, makes sure the domain is in the hosts file and binds the certificate to the
 * port with netsh. It then registers URL prefixes, starts the listener and awaits ListenAsync,
 * which accepts requests and hands each one to HandleRequestAsync on the thread pool. StopAsync
 * clears the running flag, cancels the shared token, closes the listener and deletes the netsh
 * binding. _isRunning is read and written under _lockObject throughout.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Option.Classes
{
    public class StaticFileServer
    {
        /// <summary>
        /// Static, so every instance raises the same event, always with a null sender. The tuple
        /// carries the status text for the UI and whether the server is serving.
        /// </summary>
        public static event EventHandler<(string status, bool isReady)>OnUIStateChange;

        /// <summary>
        /// Set by StartAsync, replaced during the HTTP retry, and set to null by StopAsync;
        /// ListenAsync reads it on each pass.
        /// </summary>
        private HttpListener? _listener;
        /// <summary>
        /// One token per start: passed to ListenAsync and to every request handler, then cancelled
        /// and disposed by StopAsync.
        /// </summary>
        private CancellationTokenSource? _cancellationTokenSource;
        private string _staticFilesPath;
        private int _port;
        private string _ipAddress;
        /// <summary>
        /// Guarded by _lockObject. It is true only between a successful listener start and either
        /// StopAsync or a start failure.
        /// </summary>
        private bool _isRunning;
        /// <summary>
        /// Kept from StartAsync so that StopAsync knows to delete the netsh binding on _port.
        /// </summary>
        private bool _useSSL;
        private string _certificatePath;
        private string _certificatePassword;
        private readonly object _lockObject = new object();

        /// <summary>
        /// Per-instance log sink; every message goes through Log.
        /// </summary>
        public event EventHandler<string> OnLog;

        public bool IsRunning => _isRunning;

        /// <summary>
        /// Empty strings rather than null, so the path and certificate fields are never null before
        /// the first start.
        /// </summary>
        public StaticFileServer()
        {
            _staticFilesPath = string.Empty;
            _ipAddress = string.Empty;
            _certificatePath = string.Empty;
            _certificatePassword = string.Empty;
        }

        /// <summary>
        /// The returned task finishes only when the listening loop ends, so awaiting StartAsync
        /// waits for the whole run. A setup failure makes it throw before any request is served.
        /// </summary>
        public async Task StartAsync(int port,
                                     string staticFilesPath,
                                     string ipAddress = "",
                                     bool useSSL = false,
                                     string certificatePath = "",
                                     string certificatePassword = "",
                                     string domainName = "")
        {
            // A second start on a running server only logs and returns. The lock is released
            // before the file, certificate and hosts checks below.
            lock (_lockObject)
            {
                if (_isRunning)
                {
                    Log("Static file server zaten çalışıyor.");
                    return;
                }
            }

            // A missing folder throws before any field changes, so nothing needs undoing.
            if (!Directory.Exists(staticFilesPath))
            {
                throw new DirectoryNotFoundException($"Klasör bulunamadı: {staticFilesPath}");
            }

            // SSL sertifikasını kontrol et ve yükle
            if (useSSL)
            {
                // For HTTPS the PFX must exist and pass ValidateCertificate. Either failure throws
                // here, also before any field changes.
                if (string.IsNullOrEmpty(certificatePath) || !File.Exists(certificatePath))
                {
                    throw new FileNotFoundException($"SSL sertifika dosyası bulunamadı.");
                }

                // Sertifikayı doğrula
                string certError;
                if (!SslCertificateManager.ValidateCertificate(certificatePath, certificatePassword, out certError))
                {
                    throw new Exception($"SSL sertifika doğrulama hatası: {certError}");
                }
                
                // Domain kontrol et ve hosts dosyasına ekle
                if (!string.IsNullOrEmpty(domainName) && domainName != "localhost")
                {
                    // The domain is added to the hosts file when it is absent. A false result from
                    // AddDomainToHosts only logs the two lines to add by hand; it does not stop
                    // the start.
                    if (!HostsFileManager.IsDomainInHosts(domainName))
                    {
                        Log($"Domain hosts dosyasında bulunamadı, ekleniyor: {domainName}");
                        if (HostsFileManager.AddDomainToHosts(domainName))
                        {
                            Log($"✓ Domain hosts dosyasına eklendi: {domainName}");
                        }
                        else
                        {
                            Log($"⚠ Domain hosts dosyasına eklenemedi (yönetici yetkisi gerekli)");
                            Log($"Manuel olarak ekleyin: {HostsFileManager.GetHostsFilePath()}");
                            Log($"  127.0.0.1       {domainName}");
                            Log($"  ::1             {domainName}");
                        }
                    }
                    else
                    {
                        Log($"✓ Domain hosts dosyasında mevcut: {domainName}");
                    }
                }
            }

            // Fields are stored only after every check passes. An empty ipAddress is kept as
            // localhost in _ipAddress, but the prefix logic below reads the raw parameter.
            _port = port;
            _staticFilesPath = staticFilesPath;
            _ipAddress = string.IsNullOrEmpty(ipAddress) ? "localhost" : ipAddress;
            _useSSL = useSSL;
            _certificatePath = certificatePath;
            _certificatePassword = certificatePassword;

            // A fresh token for each start, so a stop from an earlier run doesn't cancel this one.
            _cancellationTokenSource = new CancellationTokenSource();

            try
            {
                _listener = new HttpListener();
                
                // Protocol belirle
                string protocol = _useSSL ? "https" : "http";
                
                // HTTPS için SSL sertifikasını ekle
                if (_useSSL && !string.IsNullOrEmpty(_certificatePath))
                {
                    // The certificate is bound before the listener starts, because HTTPS prefixes
                    // serve whatever certificate netsh has bound to the port. A bind failure is
                    // logged and rethrown, which ends the start.
                    try
                    {
                        // SSL binding ekle (administrator yetkisi gerekli)
                        BindSslCertificate(port, _certificatePath, _certificatePassword);
                        Log($"SSL sertifikası porta bağlandı.");
                    }
                    catch (Exception certEx)
                    {
                        Log($"SSL sertifika başlama hatası: {certEx.Message}");
                        throw;
                    }
                }

                // Localhost prefix ekle
                _listener.Prefixes.Add($"{protocol}://localhost:{port}/");
                // The localhost prefix is always registered, whatever the protocol, domain or IP.
                Log($"Localhost eklendi: {protocol}://localhost:{port}/");

                // Domain prefix ekle (varsa)
                if (!string.IsNullOrEmpty(domainName) && domainName != "localhost")
                {
                    try
                    {
                        // A domain prefix that HttpListener rejects is only logged, so the server
                        // still starts on the other prefixes.
                        _listener.Prefixes.Add($"{protocol}://{domainName}:{port}/");
                        Log($"Domain eklendi: {protocol}://{domainName}:{port}/");
                    }
                    catch (Exception domEx)
                    {
                        Log($"Domain eklenirken hata: {domEx.Message}");
                    }
                }

                // IP adresi prefix ekle
                if (!string.IsNullOrEmpty(ipAddress) && ipAddress != "localhost" && ipAddress != "127.0.0.1")
                {
                    try
                    {
                        // Skipped for localhost and 127.0.0.1. As with the domain, a rejected
                        // prefix is only logged.
                        _listener.Prefixes.Add($"{protocol}://{ipAddress}:{port}/");
                        Log($"IP adresi eklendi: {protocol}://{ipAddress}:{port}/");
                    }
                    catch (Exception ipEx)
                    {
                        Log($"IP adresi eklenirken hata: {ipEx.Message}");
                    }
                }

                // Tüm IP'ler için wildcard prefix (eğer yetki varsa)
                string wildcardPrefix = $"{protocol}://+:{port}/";
                if (!useSSL)
                {
                    // HTTP için wildcard prefix ekle
                    _listener.Prefixes.Add(wildcardPrefix);
                    Log($"Wildcard prefix eklendi: {wildcardPrefix}");
                }

                // Prefiks'leri kaydet (yeniden girişimde geri yüklemek için)
                var savedPrefixes = new System.Collections.Generic.List<string>(_listener.Prefixes.Cast<string>());

                // Listener'ı başlat
                try
                {
                    // For HTTP, starting with the wildcard can fail without a URL reservation or
                    // administrator rights, and the filter catches only that case. An HTTPS start
                    // failure goes straight to the outer catch.
                    _listener.Start();
                }
                catch (HttpListenerException) when (!useSSL)
                {
                    // Wildcard prefix HTTP için yonetici yetkisi gerektirdiginden, prefix'siz yeniden dene
                    Log($"Wildcard prefix ({wildcardPrefix}) yonetici yetkisi gerektiriyor, joker onek olmadan tekrar deneniyor.");
                    var newListener = new HttpListener();
                    foreach (var prefix in savedPrefixes)
                    {
                        if (prefix != wildcardPrefix)
                        {
                            newListener.Prefixes.Add(prefix);
                        }
                    }

                    try
                    {
                        // Closing the failed listener may throw; that is ignored so that the
                        // replacement still gets started.
                        _listener.Close();
                    }
                    catch
                    {
                    }

                    _listener = newListener;
                    // If this retry also throws, the outer catch reports the start as failed.
                    _listener.Start();
                }

                lock (_lockObject)
                {
                    // The flag turns true only after Start has succeeded, so the loop check in
                    // ListenAsync sees a listening server.
                    _isRunning = true;
                }

                Log($"React uygulaması başlatıldı ({(_useSSL ? "HTTPS" : "HTTP")}):");
                        OnUIStateChange?.Invoke(null, (status: $"Çalışıyor", isReady: true));

                Log($"  • {protocol}://localhost:{port}");
                
                if (!string.IsNullOrEmpty(domainName) && domainName != "localhost")
                {
                    Log($"  • {protocol}://{domainName}:{port}");
                }
                
                if (!string.IsNullOrEmpty(ipAddress) && ipAddress != "localhost" && ipAddress != "127.0.0.1")
                {
                    Log($"  • {protocol}://{ipAddress}:{port}");
                }

                // İstekleri dinlemeye başla
                await Task.Run(() => ListenAsync(_cancellationTokenSource.Token), _cancellationTokenSource.Token);
            }
            catch (Exception ex)
            {
                // Any failure above, including a failed bind or listener start, clears the flag,
                // tells the UI the start failed and rethrows to the caller.
                lock (_lockObject)
                {
                    _isRunning = false;
                }
                 OnUIStateChange?.Invoke(null, (status: $"Başlatılamadı", isReady: false));
                Log($"Hata: {ex.Message}");
                throw;
            }
        }

        private void BindSslCertificate(int port, string certificatePath, string password)
        {
            try
            {
                // Sertifikayı yükle
                var cert = new X509Certificate2(certificatePath, password, 
                    X509KeyStorageFlags.MachineKeySet | 
                    X509KeyStorageFlags.Exportable | 
                    X509KeyStorageFlags.PersistKeySet);

                // The key is loaded into the machine key set and persisted, because the binding
                // refers to the certificate only by thumbprint and the key must stay available
                // after this object is gone.
                string thumbprint = cert.Thumbprint;
                
                Log($"Sertifika yüklendi: {cert.Subject}");
                Log($"Thumbprint: {thumbprint}");

                // Machine Store'a sertifikayı ekle (daha kalıcı)
                try
                {
                    // Same-thumbprint entries are removed before the add, so repeated starts with
                    // one PFX don't pile up copies in the LocalMachine personal store.
                    using (var store = new X509Store(StoreName.My, StoreLocation.LocalMachine))
                    {
                        store.Open(OpenFlags.ReadWrite);
                        
                        // Eski sertifikayı kaldır (varsa)
                        var existingCerts = store.Certificates.Find(
                            X509FindType.FindByThumbprint, 
                            thumbprint, 
                            false);
                        
                        foreach (var existingCert in existingCerts)
                        {
                            store.Remove(existingCert);
                            Log($"Eski sertifika Local Machine store'dan kaldırıldı.");
                        }

                        // Yeni sertifikayı ekle
                        store.Add(cert);
                        store.Close();

                        Log($"Sertifika Local Machine store'a eklendi.");
                    }
                }
                catch (Exception storeEx)
                {
                    // Any LocalMachine failure, usually missing administrator rights, falls back
                    // to the same remove-then-add in the CurrentUser personal store. An error
                    // there goes to the outer catch.
                    Log($"Local Machine store'a eklenemedi, Current User deneniyor: {storeEx.Message}");
                    
                    // Fallback: Current User store'a ekle
                    using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
                    {
                        store.Open(OpenFlags.ReadWrite);
                        
                        var existingCerts = store.Certificates.Find(
                            X509FindType.FindByThumbprint, 
                            thumbprint, 
                            false);
                        
                        foreach (var existingCert in existingCerts)
                        {
                            store.Remove(existingCert);
                        }

                        store.Add(cert);
                        store.Close();

                        Log($"Sertifika Current User store'a eklendi.");
                    }
                }
                
                // netsh ile SSL binding yap
                string appId = "{00112233-4455-6677-8899-AABBCCDDEEFF}";
                
                // Önce mevcut binding'i temizle
                try
                {
                    // Adding a binding for an ipport that already has one fails, so any old
                    // binding is deleted first. The exit code isn't checked, so an absent binding
                    // here is not an error.
                    using var cleanupProcess = Process.Start(new ProcessStartInfo
                    {
                        FileName = "netsh",
                        Arguments = $"http delete sslcert ipport=0.0.0.0:{port}",
                        CreateNoWindow = true,
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true
                    });
                    
                    if (cleanupProcess != null)
                    {
                        cleanupProcess.WaitForExit();
                        Log($"Eski SSL binding temizlendi (varsa).");
                    }
                }
                catch (Exception cleanEx)
                {
                    Log($"Eski binding temizlenirken hata (normal olabilir): {cleanEx.Message}");
                }

                // Yeni binding ekle
                var startInfo = new ProcessStartInfo
                {
                    FileName = "netsh",
                    Arguments = $"http add sslcert ipport=0.0.0.0:{port} certhash={thumbprint} appid={appId}",
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };

                using (var process = Process.Start(startInfo))
                {
                    if (process != null)
                    {
                        process.WaitForExit();
                        
                        string output = process.StandardOutput.ReadToEnd();
                        string error = process.StandardError.ReadToEnd();

                        // A non-zero exit means no binding was made. The thrown text gathers
                        // stderr, stdout and a checklist, and the outer catch wraps it once more,
                        // so the caller sees both messages nested.
                        if (process.ExitCode != 0)
                        {
                            string errorMsg = $"SSL binding hatası (Exit Code: {process.ExitCode})\n";
                            if (!string.IsNullOrEmpty(error))
                                errorMsg += $"Hata: {error}\n";
                            if (!string.IsNullOrEmpty(output))
                                errorMsg += $"Çıktı: {output}\n";
                            
                            errorMsg += $"\nKontrol edin:\n";
                            errorMsg += $"1. Uygulama yönetici olarak çalışıyor mu?\n";
                            errorMsg += $"2. Port {port} başka bir uygulama tarafından kullanılmıyor mu?\n";
                            errorMsg += $"3. Sertifika geçerli mi?\n";
                            
                            throw new Exception(errorMsg);
                        }

                        Log($"SSL binding başarıyla eklendi (Port {port}).");
                        if (!string.IsNullOrEmpty(output))
                            Log($"netsh çıktısı: {output}");
                    }
                }
            }
            catch (Exception ex)
            {
                Log($"SSL sertifika başlama hatası: {ex.Message}");
                // Every failure in this method ends here, so StartAsync gets one exception whose
                // message carries the inner error and the remedy steps, with the original as
                // InnerException.
                throw new Exception($"SSL sertifikası porta bağlanamadı.\n\n" +
                    $"Hata: {ex.Message}\n\n" +
                    $"Çözüm:\n" +
                    $"1. Uygulamayı YÖNETICI OLARAK çalıştırun (sağ tık > Yönetici olarak çalıştır)\n" +
                    $"2. Port {port} kullanımda değilse, başka bir port deneyin\n" +
                    $"3. Firewall ve antivirüs ayarlarını kontrol edin\n" +
                    $"4. Mevcut SSL binding'leri kontrol edin: netsh http show sslcert", ex);
            }
        }

        /// <summary>
        /// Clears _isRunning first under the lock. A second stop therefore returns early, and
        /// ListenAsync and the request handlers treat later errors as expected.
        /// </summary>
        public async Task StopAsync()
        {
            lock (_lockObject)
            {
                if (!_isRunning)
                {
                    Log("Static file server zaten durdurulmuş.");
                    return;
                }

                _isRunning = false;
            }

            try
            {
                // Cancelling makes ListenAsync's loop condition false and tells in-flight handlers
                // to stop writing. The short delay gives them a moment before the listener is
                // closed.
                _cancellationTokenSource?.Cancel();
                
                // Kısa bir bekleme, devam eden işlemlerin tamamlanması için
                await Task.Delay(100);

                if (_listener != null)
                {
                    try
                    {
                        // Stop is called only while listening, but Close always runs. _listener is
                        // nulled in finally even when closing fails, so a later start builds a new
                        // one. Closing also ends a pending GetContextAsync in ListenAsync.
                        if (_listener.IsListening)
                        {
                            _listener.Stop();
                        }
                        _listener.Close();
                    }
                    catch (ObjectDisposedException)
                    {
                        // Listener zaten kapatılmış
                    }
                    catch (Exception ex)
                    {
                        Log($"Listener kapatma hatası: {ex.Message}");
                    }
                    finally
                    {
                        _listener = null;
                    }
                }

                // SSL binding'i temizle
                if (_useSSL)
                {
                    // For HTTPS, the netsh binding that BindSslCertificate made on _port is
                    // deleted. The certificate stays in its store, and any error here is ignored.
                    try
                    {
                        var startInfo = new ProcessStartInfo
                        {
                            FileName = "netsh",
                            Arguments = $"http delete sslcert ipport=0.0.0.0:{_port}",
                            CreateNoWindow = true,
                            UseShellExecute = false
                        };

                        using (var process = Process.Start(startInfo))
                        {
                            process?.WaitForExit();
                            Log($"SSL binding temizlendi.");
                        }
                    }
                    catch { }
                }
                
                // The token source is disposed and cleared, so a new StartAsync creates its own.
                _cancellationTokenSource?.Dispose();
                _cancellationTokenSource = null;
                
                // The UI and log are told only after cleanup. Errors inside this try are logged
                // and not rethrown.
                OnUIStateChange?.Invoke(null, (status: $"Durduruldu", isReady: false));
                Log("React uygulaması durduruldu.");

                await Task.CompletedTask;
            }
            catch (Exception ex)
            {
                Log($"Durdurma hatası: {ex.Message}");
            }
        }

        /// <summary>
        /// Runs until the token is cancelled, the server is marked stopped, the listener is gone,
        /// or an unexpected error occurs. It never awaits the handling of a request.
        /// </summary>
        private async Task ListenAsync(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    lock (_lockObject)
                    {
                        // State is checked under the lock, but GetContextAsync is awaited outside
                        // it, so StopAsync can close the listener while the wait is pending.
                        if (!_isRunning || _listener == null || !_listener.IsListening)
                        {
                            break;
                        }
                    }

                    HttpListenerContext? context = null;

                    try
                    {
                        // A pending wait fails with one of the three exceptions below once the
                        // listener is stopped, closed or disposed, and each of them simply ends
                        // the loop.
                        context = await _listener.GetContextAsync();
                    }
                    catch (HttpListenerException)
                    {
                        // Listener durdurulmuş
                        break;
                    }
                    catch (ObjectDisposedException)
                    {
                        // Listener dispose edilmiş
                        break;
                    }
                    catch (InvalidOperationException)
                    {
                        // Listener state hatası
                        break;
                    }

                    if (context != null)
                    {
                        // Each request runs on the thread pool without being awaited, so a slow
                        // response doesn't block accepting the next one. HandleRequestAsync
                        // catches its own errors, so the discarded task never faults.
                        _ = Task.Run(() => HandleRequestAsync(context, cancellationToken), cancellationToken);
                    }
                }
                catch (OperationCanceledException)
                {
                    break;
                }
                catch (Exception ex)
                {
                    // Any other error ends the loop too. It is logged only while the server is
                    // still marked running, so errors caused by a stop in progress stay quiet.
                    lock (_lockObject)
                    {
                        if (_isRunning)
                        {
                            Log($"İstek alma hatası: {ex.Message}");
                        }
                        break;
                    }
                }
            }

            // Logged on every exit path, a normal stop included.
            Log("İstek dinleme döngüsü sonlandı.");
        }

        /// <summary>
        /// Maps the URL path to a file under the static root. Paths outside the root get 404,
        /// extensionless misses fall back to index.html, and found files are written with their
        /// content type and CORS headers.
        /// </summary>
        private async Task HandleRequestAsync(HttpListenerContext context, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            try
            {
                var request = context.Request;
                var response = context.Response;

                // URL'den dosya yolunu al
                var path = request.Url?.AbsolutePath ?? "/";
                // A request for the site root serves index.html from the root folder.
                if (path == "/")
                    path = "/index.html";

                // Leading slashes are trimmed so that Combine doesn't treat the path as rooted and
                // drop _staticFilesPath. GetFullPath then resolves the result; for example,
                // /assets/app.js under C:\site becomes C:\site\assets\app.js.
                var filePath = Path.GetFullPath(Path.Combine(_staticFilesPath, path.TrimStart('/')));

                // A resolved path outside the root gets the same 404 text as a missing file.
                if (!IsInsideStaticRoot(filePath))
                {
                    response.StatusCode = 404;
                    var outsideRoot = System.Text.Encoding.UTF8.GetBytes("404 - Dosya bulunamadı");
                    await response.OutputStream.WriteAsync(outsideRoot, 0, outsideRoot.Length, cancellationToken);
                    response.OutputStream.Close();
                    return;
                }

                // React Router için: 404 yerine index.html döndür
                if (!File.Exists(filePath) && !Path.HasExtension(path))
                {
                    // Only extensionless misses fall back. For example, /orders/42 serves
                    // index.html so the front end's router can handle it, while a missing
                    // /logo.png still gets 404.
                    filePath = Path.Combine(_staticFilesPath, "index.html");
                }

                if (File.Exists(filePath))
                {
                    // The whole file is read into memory without cancellation. The token is
                    // checked afterwards, and a cancelled request returns without writing.
                    var content = await File.ReadAllBytesAsync(filePath, CancellationToken.None);
                    
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                    
                    // The content type comes from the file actually served, so the index.html
                    // fallback is sent as HTML.
                    response.ContentType = GetContentType(filePath);
                    // Length and status are set before the first write, because headers go out
                    // once writing starts.
                    response.ContentLength64 = content.Length;
                    response.StatusCode = 200;

                    // CORS headers
                    response.Headers.Add("Access-Control-Allow-Origin", "*");
                    // These CORS headers are sent only on successful file responses; 404 responses
                    // carry none.
                    response.Headers.Add("Access-Control-Allow-Methods", "GET, POST, PUT, DELETE, OPTIONS");
                    response.Headers.Add("Access-Control-Allow-Headers", "Content-Type, Authorization");

                    await response.OutputStream.WriteAsync(content, 0, content.Length, cancellationToken);
                }
                else
                {
                    response.StatusCode = 404;
                    var notFound = System.Text.Encoding.UTF8.GetBytes("404 - Dosya bulunamadı");
                    await response.OutputStream.WriteAsync(notFound, 0, notFound.Length, cancellationToken);
                }

                // Closing the output stream completes the response in both the 200 and the 404
                // case.
                response.OutputStream.Close();
            }
            catch (ObjectDisposedException)
            {
                // Context dispose edilmiş, bu normal
            }
            catch (HttpListenerException)
            {
                // Listener durdurulmuş, bu normal
            }
            catch (OperationCanceledException)
            {
                // İşlem iptal edilmiş
            }
            catch (Exception ex)
            {
                // Disposed contexts, a stopped listener and cancellation happen during shutdown or
                // client disconnects and are ignored above. Other errors are logged only while the
                // server is running.
                lock (_lockObject)
                {
                    if (_isRunning)
                    {
                        Log($"İstek işleme hatası: {ex.Message}");
                    }
                }
            }
        }

        /// <summary>
        /// Appending the separator makes the check exact at folder boundaries: with root C:\site,
        /// C:\site2\x.js is rejected while C:\site\x.js passes. The comparison ignores case, as
        /// Windows paths do.
        /// </summary>
        private bool IsInsideStaticRoot(string fullPath)
        {
            var root = Path.GetFullPath(_staticFilesPath);
            if (!Path.EndsInDirectorySeparator(root))
                root += Path.DirectorySeparatorChar;
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private string GetContentType(string filePath)
        {
            // Lowercasing makes .PNG and .png match. Any extension not listed, such as .map or
            // .webp, is served as application/octet-stream.
            var extension = Path.GetExtension(filePath).ToLowerInvariant();

            return extension switch
            {
                ".html" => "text/html; charset=utf-8",
                ".css" => "text/css; charset=utf-8",
                ".js" => "application/javascript; charset=utf-8",
                ".json" => "application/json; charset=utf-8",
                ".png" => "image/png",
                ".jpg" or ".jpeg" => "image/jpeg",
                ".gif" => "image/gif",
                ".svg" => "image/svg+xml",
                ".ico" => "image/x-icon",
                ".woff" => "font/woff",
                ".woff2" => "font/woff2",
                ".ttf" => "font/ttf",
                ".eot" => "application/vnd.ms-fontobject",
                ".xml" => "application/xml",
                ".txt" => "text/plain",
                _ => "application/octet-stream"
            };
        }

        private void Log(string message)
        {
            // Raised with this instance as sender; with no subscriber the message is dropped.
            OnLog?.Invoke(this, message);
        }
    }
}
