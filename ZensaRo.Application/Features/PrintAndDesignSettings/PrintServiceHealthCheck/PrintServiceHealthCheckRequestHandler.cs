/*
 * Checks that the local print service can be reached. If no process with the service's name is
 * running, it tries to launch the executable. It then connects a client to the service's named
 * pipe within a bounded time and reports whether the connection succeeded. Any failure, including
 * a timeout, becomes a failed Response with the exception message.
 */
using ZensaRo.Application.Models;
using MediatR;
using System.Diagnostics;
using System.IO.Pipes;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.PrintServiceHealthCheck;

public class PrintServiceHealthCheckRequestHandler : IRequestHandler<PrintServiceHealthCheckRequest, Response<PrintServiceHealthCheckResponse>>
{
    /// <summary>
    /// Pipe the client connects to; PrintServiceHealthCheckResponse uses the same value as its
    /// default.
    /// </summary>
    private const string PipeName = "idutils-printing-pipe-option";
    private const string ServiceName = "FlapServer.Print.Son";

    public async Task<Response<PrintServiceHealthCheckResponse>> Handle(PrintServiceHealthCheckRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // GetProcessesByName matches names without the .exe extension, so ServiceName omits it
            // while the started file name includes it.
            if (Process.GetProcessesByName(ServiceName).Length == 0)
            {
                // A failed launch is swallowed, so the pipe connection attempt still runs and
                // decides the result.
                try
                {
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = "FlapServer.Print.Son.exe",
                        UseShellExecute = true,
                        CreateNoWindow = true
                    });
                }
                catch
                {
                }
            }

            // "." means the local machine; PipeOptions.Asynchronous lets the token cancel
            // ConnectAsync.
            using var client = new NamedPipeClientStream(".", PipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
            using var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            // The timeout is at least 500 ms. A request of 0 or 100 waits 500 ms, and the default
            // 2000 waits 2000 ms. The linked source also cancels when the caller's token does.
            cts.CancelAfter(Math.Max(500, request.TimeoutMs));
            // If the deadline passes first, ConnectAsync throws OperationCanceledException, and
            // the catch below turns it into a failure.
            await client.ConnectAsync(cts.Token);

            return Response<PrintServiceHealthCheckResponse>.SuccessResult(new PrintServiceHealthCheckResponse
            {
                Connected = client.IsConnected,
                PipeName = PipeName,
                ServiceExe = "FlapServer.Print.Son.exe",
                Message = client.IsConnected ? "Pipe bağlantısı başarılı." : "Pipe bağlantısı kurulamadı."
            });
        }
        catch (Exception ex)
        {
            return Response<PrintServiceHealthCheckResponse>.Fail(new[] { "Print servisi bağlantı testi başarısız: " + ex.Message });
        }
    }
}
