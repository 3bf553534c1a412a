/*
 * Sends bill print requests to a separate print executable over a local named pipe and returns its
 * text reply. Each PrintAsync call starts the executable if needed, reuses or reopens one static
 * pipe connection, writes a serialized PrintInfo and reads a single reply. The pipe and the start
 * flag are static state shared by all callers.
 */
using System.Diagnostics;
using System.IO.Pipes;
using System.Text;
using ZensaRo.Api.Log;

namespace ZensaRo.Option.Classes;

public static class PrintServiceClient
{
    private static NamedPipeClientStream? _client;
    /// <summary>
    /// Refreshed on each call; set when the process was found already running or was launched by
    /// this class.
    /// </summary>
    private static bool _isServerStarted;

    /// <summary>
    /// Copied into each request; it also decides whether a launched process shows a window.
    /// </summary>
    public static bool TestPrint { get; set; }

    public static async Task<string> PrintAsync(int tableID, string? billNr, string? companyCode, string? designCode, bool repeat)
    {
        Logger.WriteDebug($"[PrintServiceClient] PrintAsync START | TableID={tableID} | BillNr='{billNr}' | Company='{companyCode}' | Design='{designCode}' | Repeat={repeat} | Test={TestPrint}");
        EnsureServerIsRunning();

        // ConnectAsync waits at most 5 s for the print process to create the pipe, then throws
        // TimeoutException.
        await EnsureClientIsConnected();
        
        var startTime = DateTime.Now;
        // Polls every 100 ms for up to 5 s until both the pipe client and the start flag are set,
        // then throws InvalidOperationException.
        while (_client == null || !_isServerStarted)
        {
            if (DateTime.Now - startTime > TimeSpan.FromSeconds(5))
                throw new InvalidOperationException("Yazdırma uygulaması başlatılamadı!");

            await Task.Delay(100);
        }

        // The system database connection string is read from Settings.Instance at call time and
        // travels inside the message.
        var printInfo = new PrintInfo
        {
            TableID = tableID,
            BillNr = billNr,
            CompanyCode = companyCode,
            DesignCode = designCode,
            ConnectionString = Classes.Settings.Instance.SysDbSettings.ConnectionString,
            Repeat = repeat,
            Test = TestPrint
        };
        var message = printInfo.Serialize();

        var bytes = Encoding.UTF8.GetBytes(message);
        Logger.WriteDebug($"[PrintServiceClient] Pipe write | Bytes={bytes.Length} | Pipe='minetra-printing-pipe-option'");

        await _client.WriteAsync(bytes);
        await _client.FlushAsync();

        // The reply is whatever a single ReadAsync returns, at most 512 bytes, decoded as UTF-8.
        bytes = new byte[512];
        var read = await _client.ReadAsync(bytes);
        var response = Encoding.UTF8.GetString(bytes, 0, read);
        Logger.WriteDebug($"[PrintServiceClient] Pipe read | Bytes={read} | Response='{response}'");
        return response;
    }

    private static void EnsureServerIsRunning()
    {
        // The process is looked up by name without the ".exe" extension that the launch uses.
        _isServerStarted = Process.GetProcessesByName("FlapServer.Print.Son").Length > 0;
        if (!_isServerStarted)
        {
            var startInfo = new ProcessStartInfo
            {
                FileName = "FlapServer.Print.Son.exe",
                UseShellExecute = false,
                CreateNoWindow = !TestPrint
            };

            try
            {
                Process.Start(startInfo);
                _isServerStarted = true;
                Logger.Write("Yazdırma uygulaması yüklendi.");
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                // Launch failures are logged and then rethrown to PrintAsync's caller.
                throw;
            }
        }
    }

    private static async Task EnsureClientIsConnected()
    {
        // A missing or broken connection is disposed and replaced, while a live one is reused
        // across calls.
        if (_client == null || !_client.IsConnected)
        {
            _client?.Dispose();
            _client = new NamedPipeClientStream(".", "minetra-printing-pipe-option", PipeDirection.InOut, PipeOptions.Asynchronous);
            
            Logger.WriteDebug("[PrintServiceClient] Pipe connect START | Pipe='minetra-printing-pipe-option'");
            await _client.ConnectAsync(5000);
            Logger.WriteDebug("[PrintServiceClient] Pipe connect OK");
        }
    }
}
