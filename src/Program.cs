/*
 * Reads a JSON installer configuration from a local named pipe, sets up logging and the event
 * service from it, then passes the offer list to the installation service with a completion
 * callback. Logging is set up either with the configured app name or, on failure paths, with a
 * default name, and a static flag keeps the fallback from replacing it. Errors in the main flow,
 * unhandled exceptions and failed offer callbacks are each logged or reported, and the event
 * service is disposed in the finally block.
 */
using DevLib;
using DevLib.Model.BundleConfig;
using DevLib.Service;
using DevLib.Service.Event;
using DevLib.Utilities;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace OfferInstaller
{
    internal class Program
    {
        /// <summary>
        /// Set only after the config-based logger is initialized; InitialLogWriterToDefault checks
        /// it before setting up the default logger.
        /// </summary>
        private static bool _logWriterIsInitialize = false;

        private static void Main(string[] args)
        {
            try
            {
                // The debugger is launched only when "--debug" is the sole argument.
                if (args.Length == 1 && args[0] == "--debug" && !Debugger.IsAttached)
                    Debugger.Launch();
                AppDomain.CurrentDomain.UnhandledException += HandleAppDomainUnhandledExceptions;

                OfferInstallerConfig config = null;
                using (var namedPipeClient = new NamedPipeClientStream(".", "OfferInstallerPipe", PipeDirection.In))
                using (var sr = new StreamReader(namedPipeClient))
                {
                    // Connect has no timeout, so this blocks until the server side of the pipe
                    // exists; ReadToEnd then reads until the server closes its end.
                    namedPipeClient.Connect();
                    string text = sr.ReadToEnd();
                    Console.WriteLine(text);
                    config = SimpleJson.DeserializeObject<OfferInstallerConfig>(text);
                    Console.WriteLine("TEST " + namedPipeClient.IsConnected);
                    namedPipeClient.Close();
                }

                // For example, AppName "Foo" gives the log name "Foo-OfferInstaller", while a null
                // or empty AppName gives "OfferInstaller".
                LogWriter.Initialize((string.IsNullOrEmpty(config.AppName) ? "OfferInstaller" : config.AppName + "-OfferInstaller"), isThrowException: false, consoleOutput: true);
                _logWriterIsInitialize = true;

                var count = config.Offers.Count;
                Console.WriteLine("count = " + count);

                EventService.Initialize(config.EventServiceModel, config.Postback);
                OfferInstallationService.Instance.Install(config.Offers, OnOfferInstalled);

                Environment.ExitCode = 0;
            }
            catch (Exception e)
            {
                InitialLogWriterToDefault();
                Console.WriteLine(e.Message + "\n" + e.StackTrace);
                LogWriter.Error(e);
                Environment.ExitCode = 1;
            }
            finally
            {
                // Runs after the catch block too; the flag keeps a logger initialized from config
                // from being replaced.
                InitialLogWriterToDefault();
                LogWriter.Info("Dispose event service");
                EventService.Dispose();
                LogWriter.Info("*** end of the offer installation  ***");
            }

            Thread.Sleep(1000);
        }

        private static void InitialLogWriterToDefault()
        {
            if (!_logWriterIsInitialize)
                LogWriter.Initialize("OfferInstaller", isThrowException: false, consoleOutput: true);
        }

        private static void HandleAppDomainUnhandledExceptions(object sender, UnhandledExceptionEventArgs e)
        {
            InitialLogWriterToDefault();
            LogWriter.Error("Unhandled Exception : " + e.ExceptionObject);
            EventService.BundleInstallError(e.ExceptionObject as Exception, (int)BundleErrorCode.FATAL_ERROR, null, true);
        }

        private static void OnOfferInstalled(IAsyncResult ar)
        {
            // Any exception raised while getting the result is reported as an offer installation
            // fatal error instead of leaving the callback.
            try
            {
                FuncHelper.GetFuncResult<string>(ar);
            }
            catch (Exception e)
            {
                EventService.BundleInstallError(e, (int)BundleErrorCode.OFFER_INSTALLATION_FATAL_ERROR, null, true);
            }
        }
    }
}
