/*
 * Registers the program to start at Windows logon (per-user Run key) with Program.StartupSwitch,
 * or removes that registration.
 */
using System;
using Microsoft.Win32;
using ZensaRo.Api.Log;

namespace ZensaRo.Option.Classes;

public static class AutoStartManager
{
    private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
    private const string ValueName = "Flap Servis";

    /// <summary>
    /// Returns false when the registry could not be written; the reason goes to the log.
    /// </summary>
    public static bool Apply(bool enabled)
    {
        try
        {
            using var key = Registry.CurrentUser.CreateSubKey(RunKey, true);
            if (enabled)
                key.SetValue(ValueName, $"\"{System.Windows.Forms.Application.ExecutablePath}\" {Program.StartupSwitch}");
            else
                key.DeleteValue(ValueName, false);
            return true;
        }
        catch (Exception ex)
        {
            Logger.WriteException(ex);
            return false;
        }
    }
}
