/*
 * Holds the service ports and autostart flag, plus an optional address; an empty BaseAddress lets
 * Network choose one.
 */
namespace ZensaRo.Option.Classes;

public class ServiceSettings
{
    public string LocalPort { get; set; } = "5025";
    public string RemotePort { get; set; } = "5043";
    public bool AutoStartWithWindows { get; set; } = true;
    public string? BaseAddress { get; set; }
}
