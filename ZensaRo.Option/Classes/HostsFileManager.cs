/*
 * Reads and extends the Windows hosts file so that an SSL domain resolves to this machine.
 * Writing needs administrator rights; a failure is logged and reported as false.
 */
using System;
using System.IO;
using System.Linq;
using ZensaRo.Api.Log;

namespace ZensaRo.Option.Classes;

public static class HostsFileManager
{
    public static string GetHostsFilePath() =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "drivers", "etc", "hosts");

    /// <summary>
    /// True when a non-comment line maps some address to the domain (names compared without case).
    /// </summary>
    public static bool IsDomainInHosts(string domain)
    {
        try
        {
            return File.ReadLines(GetHostsFilePath())
                .Select(line => line.Split('#')[0].Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries))
                .Any(parts => parts.Skip(1).Contains(domain, StringComparer.OrdinalIgnoreCase));
        }
        catch (Exception ex)
        {
            Logger.WriteException(ex);
            return false;
        }
    }

    public static bool AddDomainToHosts(string domain)
    {
        try
        {
            var nl = Environment.NewLine;
            File.AppendAllText(GetHostsFilePath(), $"{nl}127.0.0.1       {domain}{nl}::1             {domain}{nl}");
            return true;
        }
        catch (Exception ex)
        {
            Logger.WriteException(ex);
            return false;
        }
    }
}
