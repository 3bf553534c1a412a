/*
 * Result of the print service check: whether the pipe connected, the pipe and executable names
 * used, and a status message.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.PrintServiceHealthCheck;

public class PrintServiceHealthCheckResponse
{
    public bool Connected { get; set; }
    public string PipeName { get; set; } = "idutils-printing-pipe-option";
    public string ServiceExe { get; set; } = "FlapServer.Print.Son.exe";
    public string Message { get; set; } = "";
}
