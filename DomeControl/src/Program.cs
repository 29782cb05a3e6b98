using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace DomeControl
{
    internal static class Program
    {
        /// <summary>
        ///     The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // catch the most unexpected errors and log them to the log for our main application
            // some exceptions if being processed when in a Windows form Invoke() call will not
            // propagate up to these handlers
            // must manually log on other threads in the app domain

            try
            {
                #region Trace Listener

                string appDataRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.ProductName);

                // Does nothing if the folder already exists; the listener needs it to open
                // error.log.
                System.IO.Directory.CreateDirectory(appDataRoot);

                System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.TextWriterTraceListener(System.IO.Path.Combine(appDataRoot, "error.log"), "error.log"));
                System.Diagnostics.Trace.WriteLine(Environment.OSVersion);
                System.Diagnostics.Trace.WriteLine(Application.ProductVersion);

                #endregion
            }
            catch
            {
            }

            try
            {
                SafeMain(args);
            }
            catch (Exception e)
            {
                handleUnhandledExceptions(e);
            }
        }

        private static void SafeMain(string[] args)
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            Application.ThreadException += Application_ThreadException;
            Application.EnableVisualStyles();
            // Must run before the first window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(args));
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            handleUnhandledExceptions(e.Exception);
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            handleUnhandledExceptions(e.ExceptionObject);

            // Exit runs on its own thread and the handler waits for it, so the process ends with
            // code 1 right after the error is logged.
            Thread t = new Thread(() => Environment.Exit(1));

            t.Start();
            t.Join();
        }

        private static void handleUnhandledExceptions(object exception)
        {
            // ExceptionObject is not always an Exception; such objects are not logged.
            Exception ex = exception as Exception;

            if (ex != null)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                // Flush here, since the process may exit right after and buffered text would not
                // reach error.log.
                System.Diagnostics.Trace.Flush();
            }
        }
    }
}
