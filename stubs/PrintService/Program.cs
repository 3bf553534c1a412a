// Stand-in for the print service FlapServer.Print.Son: listens on the named pipe idutils-printing-pipe-option,
// reads one job `branch|guid|design|company|connStr|repeat|test|printer` a connection and answers with one line
// (OK|guid|design|printer|test, or ERR: reason). It prints nothing: there is no renderer or printer behind it.
using System.IO.Pipes;
using System.Text;

const string PipeName = "idutils-printing-pipe-option";
Console.WriteLine($"Print service stand-in listening on pipe '{PipeName}'.");
while (true)
{
    var server = new NamedPipeServerStream(PipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances,
        PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
    await server.WaitForConnectionAsync();
    _ = Task.Run(async () =>
    {
        await using (server)
        {
            try
            {
                var buffer = new byte[64 * 1024];
                var read = await server.ReadAsync(buffer); // a health check connects and closes: 0 bytes, no answer
                if (read <= 0) return;
                var reply = Answer(Encoding.UTF8.GetString(buffer, 0, read));
                Console.WriteLine(reply);
                await server.WriteAsync(Encoding.UTF8.GetBytes(reply));
                await server.FlushAsync();
            }
            catch (IOException) { }
        }
    });
}

// The connection string may hold any character but '|' ends the fields around it: 4 fields before, 3 after.
static string Answer(string message)
{
    var f = message.Split('|');
    if (f.Length < 8) return $"ERR: expected 8 fields, got {f.Length}.";
    string guid = f[1], design = f[2], test = f[^2], printer = f[^1];
    if (!Guid.TryParse(guid, out _)) return "ERR: job id is not a GUID.";
    if (string.IsNullOrWhiteSpace(design)) return "ERR: design code is empty.";
    return $"OK|{guid}|{design}|{printer}|{test}";
}
