/*
 * Appends timestamped text and exception summaries to a log file and raises OnLog with each entry
 * written. WriteException formats the type and message of an exception and of its inner exception
 * between separator lines. The two handler methods match the thread-exception and
 * unhandled-exception event signatures and route into it. Any failure while writing is swallowed.
 */
namespace ZensaRo.Api.Log
{
    public static class Logger
    {
        public const string LogFile = "ZensaRo.txt";
        public const string Seperator = "\r\n------------------------\r\n";

        public static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
        {
            WriteException(e.Exception);
        }

        public static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            WriteException((Exception)e.ExceptionObject);
        }

        public static event EventHandler<string> OnLog;        

        public static void WriteException(Exception e)
        {
            Write(Seperator + "HATA: [" + e.GetType() + "] " + e.Message + "\r\n" +
                  "İç Hata: [" + e.InnerException?.GetType() + "] " + e.InnerException?.Message +
                  Seperator);
        }

        private static void InternalWrite(string log)
        {
            try
            {
                var s = log + "\r\n";

                // File.AppendText creates the file if it is missing, and the relative name
                // resolves against the current working directory.
                using (var f = File.AppendText(LogFile))
                {
                    f.WriteLine(s);
                    // Raised only after the line is written, with a null sender.
                    OnLog?.Invoke(null, s);
                }
            }
            catch
            {
                // ignored
            }
        }

        public static void Write(string log)
        {
            InternalWrite("[" + DateTime.Now + "] " + "\r\n" + log + "\r\n");
        }

        public static void WriteDebug(string log)
        {
        }
    }
}
