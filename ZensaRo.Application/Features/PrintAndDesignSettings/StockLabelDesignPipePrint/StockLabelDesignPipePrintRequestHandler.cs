/*
 * Prints stock labels by saving one barcode row per label through a stored procedure, then asking
 * a separate print service over a local named pipe to print the batch tagged with a fresh GUID.
 * Handle reads the company and branch from the user's claims and rewrites both configured
 * connection strings to the company's database. It prefers the one that has a Parametreler object,
 * checks the items and saves the rows. It then starts the print service process if none of its
 * known names is running and sends a pipe-delimited message. The reply text is returned;
 * cancellations and exceptions become failed responses, and debug lines go to the console and a
 * log file.
 */
using ZensaRo.Application.Models;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System.Buffers;
using System.Diagnostics;
using System.IO.Pipes;
using System.Security.Claims;
using System.Text;
using System.Text.Json;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.StockLabelDesignPipePrint;

public class StockLabelDesignPipePrintRequestHandler
    : IRequestHandler<StockLabelDesignPipePrintRequest, Response<StockLabelDesignPipePrintResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly IHttpContextAccessor _contextAccessor;
    private readonly IConfiguration _configuration;

    /// <summary>
    /// The print service's pipe on the local machine; SendPipeMessageAsync connects to it, and the
    /// name is copied into the response.
    /// </summary>
    private const string PipeName = "idutils-printing-pipe-option";

    /// <summary>
    /// Used both as process names for the is-running check and as executable names to start, tried
    /// in this order; the first that starts ends the search.
    /// </summary>
    private static readonly string[] ServiceNames =
 [
     "FlapServer.Print.Son",
     "FlapServer.Print"
 ];

    /// <summary>
    /// Fallbacks used only when the matching PrintPipe configuration keys are missing.
    /// </summary>
    private const int DefaultPipeTimeoutMs = 900;
    private const int DefaultPipeRetryCount = 1;
    private const int DefaultPipeRetryDelayMs = 50;

    public StockLabelDesignPipePrintRequestHandler(
        IStoredProcedureRepository storedProcedureRepository,
        IHttpContextAccessor contextAccessor,
        IConfiguration configuration)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _contextAccessor = contextAccessor;
        _configuration = configuration;
    }

    public async Task<Response<StockLabelDesignPipePrintResponse>> Handle(StockLabelDesignPipePrintRequest request, CancellationToken cancellationToken)
    {
        try
        {
            LogDebug($"PipePrint START | Test={request.Test} | DizaynKodu='{request.DizaynKodu}' | Printer='{request.PrinterName}' | ItemCount={request.Items?.Count ?? 0}");

            string companyCode = _contextAccessor.HttpContext?.User?.GetCompanyCode() ?? "";
            // The raw value of the first claim typed companycode; it becomes the Database value in
            // both connection strings.
            string dbBranch = _contextAccessor.HttpContext?.User?.Claims
                .FirstOrDefault(claim => claim.Type == "companycode")?
                .Value ?? "";

            // A missing branch ID, or one that does not parse as an integer, becomes 0, and that 0
            // is sent as the first pipe field.
            int branchId = int.TryParse(Convert.ToString(_contextAccessor.HttpContext?.User?.GetBranchId()), out int parsedBranchId)
                ? parsedBranchId
                : 0;

            // A null or whitespace design code falls back to IDBarkodListesi, so the pipe never
            // gets an empty design field.
            string designCode = string.IsNullOrWhiteSpace(request.DizaynKodu) ? "IDBarkodListesi" : request.DizaynKodu.Trim();
            string printerName = request.PrinterName?.Trim() ?? string.Empty;

            string connStrDb = _configuration.GetConnectionString("db") ?? "";
            string connStrFlapDb = _configuration.GetConnectionString("FlapDb") ?? "";

            // This fails only when both are blank; with just FlapDb set, the chooser can still
            // return the blank db string, which the check further down catches.
            if (string.IsNullOrWhiteSpace(connStrDb) && string.IsNullOrWhiteSpace(connStrFlapDb))
            {
                return Response<StockLabelDesignPipePrintResponse>.Fail("ConnectionStrings:db ve FlapDb bulunamadı.");
            }

            // Login/DatabaseName claim'leri aynı olsa bile, çağrı anında seçilecek bağlantı için
            // hedef veritabanını CompanyCode ile eşleştir.
            connStrDb = ApplyDatabaseFromCompanyCode(connStrDb, dbBranch);
            // An empty companycode claim leaves both strings as configured.
            connStrFlapDb = ApplyDatabaseFromCompanyCode(connStrFlapDb, dbBranch);

            string connStr = await ChooseConnectionStringForPrintAsync(connStrDb, connStrFlapDb, cancellationToken);

            LogDebug($"PipePrint DB selected | Company='{companyCode}' | Branch='{branchId}' | DbBranchClaim='{dbBranch}' | ConnLen={connStr?.Length ?? 0}");
            string databaseName = "";
            try
            {
                databaseName = new SqlConnectionStringBuilder(connStr).InitialCatalog;
            }
            catch
            {
                // bağlantı dizesi okunamazsa sadece bilgi amaçlı database adını boş bırak
            }

            // Blank here when db is unset and FlapDb has no Parametreler object (or cannot be
            // reached), because the chooser then falls back to the blank db string.
            if (string.IsNullOrWhiteSpace(connStr))
            {
                return Response<StockLabelDesignPipePrintResponse>.Fail("ConnectionStrings:db bulunamadı.");
            }

            // The item checks run after the connection choice, so a request with no items still
            // opens up to two database probes before it is rejected.
            if (request.Items == null || request.Items.Count == 0)
            {
                return Response<StockLabelDesignPipePrintResponse>.Fail("En az bir stok satırı gönderilmelidir.");
            }

            // One bad row rejects the whole request before anything is saved.
            if (request.Items.Any(x => x.StockId <= 0 || x.Quantity <= 0))
            {
                return Response<StockLabelDesignPipePrintResponse>.Fail("StokID ve Quantity alanları 0'dan büyük olmalıdır.");
            }

            // For example, quantities 3 and 2 give TotalLabelCount 5 and five p_StokBarkodKaydet
            // calls, all with the same GUID.
            var totalLabelCount = request.Items.Sum(x => x.Quantity);

            // 1) p_StokBarkodKaydet
            string guid = Guid.NewGuid().ToString();
            // Each label is its own row: the procedure runs Quantity times per item with identical
            // parameters, and the rows are tied together only by the shared GUID that the print
            // service later receives.
            foreach (var item in request.Items)
            {
                for (var i = 0; i < item.Quantity; i++)
                {
                    var barkodResult = await _storedProcedureRepository.ExecuteNonQueryAsync("p_StokBarkodKaydet", new Dictionary<string, object?>
            {
                { "@StokID", item.StockId },
                { "@SatirAciklama", item.SatirAciklama ?? string.Empty },
                { "@Genelaciklama", item.GenelAciklama ?? string.Empty },
                { "@GuidID", guid },
                { "@UstID", null },
                { "@HareketID", null }
            });

                    // The first failed save returns at once, and no print is requested; rows
                    // already saved under this GUID are left in place.
                    if (!barkodResult.IsSuccess)
                    {
                        return Response<StockLabelDesignPipePrintResponse>.Fail($"Etiket satırı hazırlanamadı: {barkodResult.ErrorMessage}");
                    }
                }
            }

            // Built only to measure the payload for the log and the response; SendPipeMessageAsync
            // rebuilds the same text from its arguments, so both formats must change together.
            var message =
            $"{branchId}|{guid}|{designCode}|{companyCode}|{connStr}|{false}|{request.Test}|{printerName}";
            var payloadLength = Encoding.UTF8.GetByteCount(message);
            LogDebug($"PipePrint payload prepared | Kisit='{guid}' | PayloadLength={payloadLength}");

            var pipeTimeoutMs = _configuration.GetValue<int?>("PrintPipe:TimeoutMs") ?? DefaultPipeTimeoutMs;
            var pipeRetryCount = _configuration.GetValue<int?>("PrintPipe:RetryCount") ?? DefaultPipeRetryCount;
            var pipeRetryDelayMs = _configuration.GetValue<int?>("PrintPipe:RetryDelayMs") ?? DefaultPipeRetryDelayMs;

            // For example, TimeoutMs 200 becomes 500, RetryCount 0 becomes 1 and 9 becomes 5, and
            // RetryDelayMs 10 becomes 50.
            pipeTimeoutMs = Math.Max(500, pipeTimeoutMs);
            pipeRetryCount = Math.Clamp(pipeRetryCount, 1, 5);
            pipeRetryDelayMs = Math.Max(DefaultPipeRetryDelayMs, pipeRetryDelayMs);

            // The service must be listening before the message is sent; the call does not wait for
            // it to open the pipe, so a slow start is covered only by the connect timeout and
            // retries. Test also decides whether the started process gets a window.
            EnsurePrintServiceProcessStarted(request.Test);

            var printResult = await SendPipeMessageAsync(
             branchId,
             guid,
             designCode,
             companyCode,
             connStr,
             false,
             request.Test,
             printerName,
             pipeTimeoutMs,
             pipeRetryCount,
             pipeRetryDelayMs,
             cancellationToken);

            LogDebug($"PipePrint response | Kisit='{guid}' | Response='{printResult}'");

            // Whatever the pipe reply says, including the ERR text for an empty reply, the result
            // is a success; TableID and BranchId both receive the branch ID.
            return Response<StockLabelDesignPipePrintResponse>.SuccessResult(new StockLabelDesignPipePrintResponse
            {
                Kisit = guid,
                DizaynKodu = designCode,
                PrinterName = printerName,
                TableID = branchId,
                BranchId = branchId,
                ConnectionStringLength = connStr.Length,
                DatabaseName = databaseName,
                PayloadLength = payloadLength,
                Test = request.Test,
                PipeName = PipeName,
                ItemCount = request.Items.Count,
                TotalLabelCount = totalLabelCount,
                PrintServiceResponse = printResult
            });
        }
        catch (OperationCanceledException)
        {
            // Reached when the caller cancels, and also when a pipe attempt times out and is not
            // retried, because a linked-token timeout surfaces as this type.
            LogDebug("PipePrint timeout/cancelled.");
            return Response<StockLabelDesignPipePrintResponse>.Fail("Pipe yazdırma hatası: İşlem zaman aşımına uğradı. Print servisi geç açılıyor olabilir.");
        }
        catch (Exception ex)
        {
            // Any other exception is logged in full but returned with only its message.
            LogDebug($"PipePrint exception: {ex}");
            return Response<StockLabelDesignPipePrintResponse>.Fail($"Pipe yazdırma hatası: {ex.Message}");
        }
    }

    /// <summary>
    /// Probes db first and then FlapDb for an object named Parametreler, returning the first string
    /// that has it; if neither does, the db string is returned, even when blank.
    /// </summary>
    private static async Task<string> ChooseConnectionStringForPrintAsync(
    string connStrDb,
    string connStrFlapDb,
    CancellationToken cancellationToken)
    {
        // Önce yazdırma servisi hangi DB'yi kullanıyorsa ondan kontrol et (Pipe'e giden db).
        if (!string.IsNullOrWhiteSpace(connStrDb))
        {
            if (await HasObjectAsync(connStrDb, "Parametreler", null, cancellationToken))
            {
                return connStrDb;
            }
        }

        // Eğer Pipe DB'de uygun nesne yoksa FlapDb fallback'e bak.
        if (!string.IsNullOrWhiteSpace(connStrFlapDb))
        {
            if (await HasObjectAsync(connStrFlapDb, "Parametreler", null, cancellationToken))
            {
                return connStrFlapDb;
            }
        }

        // Hiçbiri ideal değilse, db'in kendisi kullanılır.
        return connStrDb;
    }

    /// <summary>
    /// Replaces every Database=value pair (any case, spaces allowed around =) or appends one. For
    /// example, "Server=s;database = X" with code C1 becomes "Server=s;Database=C1". A string that
    /// names its database with Initial Catalog has no match, so a Database pair is appended
    /// instead.
    /// </summary>
    private static string ApplyDatabaseFromCompanyCode(string connectionString, string companyCode)
    {
        if (string.IsNullOrWhiteSpace(connectionString) || string.IsNullOrWhiteSpace(companyCode))
        {
            return connectionString;
        }

        var regex = new Regex("Database\\s*=\\s*([^;]+)", RegexOptions.IgnoreCase);
        if (regex.IsMatch(connectionString))
        {
            return regex.Replace(connectionString, $"Database={companyCode}");
        }

        return $"{connectionString};Database={companyCode}";
    }

    /// <summary>
    /// Returns true only when OBJECT_ID finds the name, optionally narrowed to a type code. Any
    /// failure to connect or query returns false, so an unreachable database is treated like one
    /// without the object.
    /// </summary>
    private static async Task<bool> HasObjectAsync(string connectionString, string objectName, string? objectType, CancellationToken cancellationToken)
    {
        try
        {
            await using var conn = new SqlConnection(connectionString);
            await conn.OpenAsync(cancellationToken);

            // The name and type stay as SQL parameters in both forms; the typed form is used only
            // when a type is given, and the chooser always passes null.
            var typePart = string.IsNullOrWhiteSpace(objectType)
                ? "SELECT CASE WHEN OBJECT_ID(@objectName) IS NULL THEN 0 ELSE 1 END"
                : "SELECT CASE WHEN OBJECT_ID(@objectName, @objectType) IS NULL THEN 0 ELSE 1 END";

            await using var cmd = new SqlCommand(typePart, conn);
            cmd.Parameters.AddWithValue("@objectName", objectName ?? string.Empty);
            if (!string.IsNullOrWhiteSpace(objectType))
            {
                cmd.Parameters.AddWithValue("@objectType", objectType);
            }
            var result = await cmd.ExecuteScalarAsync(cancellationToken);
            return Convert.ToInt32(result) == 1;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Tries each service name in order, preferring an executable next to the application and
    /// otherwise the bare file name. A start failure is logged and the next name is tried; if every
    /// attempt fails, nothing is thrown and the pipe send later times out.
    /// </summary>
    private static void EnsurePrintServiceProcessStarted(bool showWindow)
    {
        if (IsAnyPrintServiceRunning())
        {
            return;
        }

        foreach (var serviceName in ServiceNames)
        {
            var serviceExecutablePath = Path.Combine(AppContext.BaseDirectory, $"{serviceName}.exe");
            var workingDirectory = Path.GetDirectoryName(serviceExecutablePath) ?? AppContext.BaseDirectory;
            var executableFile = File.Exists(serviceExecutablePath) ? serviceExecutablePath : $"{serviceName}.exe";

            try
            {
                LogDebug($"Trying to start print service: {executableFile}");
                // The returned Process is discarded; the service is neither awaited nor tracked.
                _ = Process.Start(new ProcessStartInfo
                {
                    FileName = executableFile,
                    WorkingDirectory = workingDirectory,
                    UseShellExecute = true,
                    CreateNoWindow = !showWindow
                });
                break;
            }
            catch
            {
                LogDebug($"Start failed for service candidate: {executableFile}");
            }
        }
    }

    private static bool IsAnyPrintServiceRunning()
    {
        // Process names are matched without the .exe extension, and a running process under either
        // name counts.
        return ServiceNames.Any(serviceName => Process.GetProcessesByName(serviceName).Length > 0);
    }

    /// <summary>
    /// Sends one message and reads one reply, making up to pipeRetryCount connection attempts, each
    /// with its own timeout linked to the caller's token. Only timeouts before the message is
    /// written are retried, so one batch is never sent twice. A timeout after sending, or on the
    /// last attempt, propagates to Handle.
    /// </summary>
    private static async Task<string> SendPipeMessageAsync(
        int tableId,
        string billNr,
        string designCode,
        string companyCode,
        string connectionString,
        bool repeat,
        bool test,
        string printerName,
        int pipeTimeoutMs,
        int pipeRetryCount,
        int pipeRetryDelayMs,
        CancellationToken cancellationToken)
    {
        // Field order is branch ID, GUID, design code, company code, connection string, repeat,
        // test and printer; the booleans render as True or False.
        var message = $"{tableId}|{billNr}|{designCode}|{companyCode}|{connectionString}|{repeat}|{test}|{printerName}";
        var buffer = Encoding.UTF8.GetBytes(message);

        for (int attempt = 1; attempt <= pipeRetryCount; attempt++)
        {
            var messageSent = false;
            try
            {
                LogDebug($"Pipe connect attempt {attempt}/{pipeRetryCount} | Pipe='{PipeName}' | TimeoutMs={pipeTimeoutMs}");

                using var client = new NamedPipeClientStream(
                    ".",
                    PipeName,
                    PipeDirection.InOut,
                    PipeOptions.Asynchronous);

                using var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
                // One timeout covers connect, write, flush and read together. For example, with
                // 900 ms, a 700 ms connect leaves about 200 ms for the reply.
                timeoutCts.CancelAfter(pipeTimeoutMs);

                // .NET'te connect timeout opstiyonel overload bazi sürümlerde sorun çıkarırsa bu şekilde de bloke etmeyiz.
                await client.ConnectAsync(timeoutCts.Token);
                LogDebug($"Pipe connected on attempt {attempt}.");

                // Set before writing, so once any bytes may have reached the service, a timeout is
                // no longer retried.
                messageSent = true;
                await client.WriteAsync(buffer, timeoutCts.Token);
                await client.FlushAsync(timeoutCts.Token);

                // Only a single read of up to 64 KB is taken, so the reply is whatever that first
                // read returns.
                var responseBuffer = new byte[64 * 1024];
                var read = await client.ReadAsync(responseBuffer, timeoutCts.Token);
                // Zero bytes means the service closed without answering; this comes back as ERR
                // text rather than an exception.
                if (read <= 0)
                {
                    return "ERR: Pipe response 0 bytes (server response yazmadı/uygulama eski olabilir).";
                }

                return Encoding.UTF8.GetString(responseBuffer, 0, read);
            }
            catch (OperationCanceledException) when (attempt < pipeRetryCount && !messageSent)
            {
                LogDebug($"Pipe attempt {attempt} cancelled/time out, retrying...");
                // The delay uses the caller's token rather than the attempt's, so only outer
                // cancellation cuts it short.
                await Task.Delay(pipeRetryDelayMs, cancellationToken);
            }
            catch (TimeoutException) when (attempt < pipeRetryCount && !messageSent)
            {
                LogDebug($"Pipe attempt {attempt} timeout, retrying...");
                await Task.Delay(pipeRetryDelayMs, cancellationToken);
            }
        }

        throw new OperationCanceledException("Pipe bağlantı denemeleri zaman aşımına uğradı.");
    }

    private static void LogDebug(string message)
    {
        // Each line is written to the console and appended to pipe-print-debug.log in the
        // application directory; file errors are swallowed so logging cannot fail a print.
        var line = $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] [PipePrintHandler] {message}";
        Console.WriteLine(line);

        try
        {
            var logPath = Path.Combine(AppContext.BaseDirectory, "pipe-print-debug.log");
            File.AppendAllText(logPath, line + Environment.NewLine);
        }
        catch
        {
            // ignore logging failures
        }
    }
}
