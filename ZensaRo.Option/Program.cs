/*
 * Starts the tray program: notes whether Windows started it at logon (the switch AutoStartManager
 * registers), sends unhandled exceptions to Logger, makes the program's folder the working folder
 * and runs ServerConfig.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZensaRo.Api.Log;
using ZensaRo.Option.Forms;

namespace ZensaRo.Option;

using Application = System.Windows.Forms.Application;

internal static class Program
{
    /// <summary>
    /// Passed by the Windows logon registration; ServerConfig then runs the auto-start retry loop.
    /// </summary>
    public const string StartupSwitch = "--startup";

    public static bool IsStartupLaunch { get; private set; }

    [STAThread]
    static void Main(string[] args)
    {
        IsStartupLaunch = args.Contains(StartupSwitch, StringComparer.OrdinalIgnoreCase);
        Application.ThreadException += Logger.ApplicationThreadException;
        AppDomain.CurrentDomain.UnhandledException += Logger.CurrentDomainUnhandledException;
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        ApplicationConfiguration.Initialize();
        Application.Run(new ServerConfig());
    }
}
