/*
 * Prepares the process before any window appears. The constructor hooks assembly resolution so
 * that dependencies missing on disk are loaded from DLLs embedded as resources. Startup wires two
 * global exception handlers that e-mail a fatal report and close the main window. When launched
 * with a -prereq switch, it runs the prerequisite installer instead of the UI and exits with its
 * result code.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Reflection;

namespace Welnevel.Ted.Installer
{
  /// <summary>
  /// Interaction logic for App.xaml
  /// </summary>
  public partial class App : Application
  {
    public App()
    {
      // Hooked in the constructor so it is in place before any embedded dependency is first
      // needed; a request for "Newtonsoft.Json, Version=..." maps to the prefix plus
      // "Newtonsoft.Json.dll".
      AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
      {
        string resourceName = "Welnevel.Ted.Installer.EmbeddedAssemblies." + new AssemblyName(args.Name).Name + ".dll";
        using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
        {
          if (stream == null)
            return null;

          byte[] assemblyData = new byte[stream.Length];
          stream.Read(assemblyData, 0, assemblyData.Length);
          return Assembly.Load(assemblyData);
        }
      };
    }

    protected override void OnStartup(StartupEventArgs e)
    {
      Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
      System.Threading.Tasks.TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;

      // Needs the switch, an e-mail address and a display name; the two optional values are read
      // only with five or more arguments, so exactly four leaves both null.
      if (e.Args.Length > 2 && e.Args[0].Equals("-prereq", StringComparison.InvariantCultureIgnoreCase))
      {
        var ker = e.Args.Length > 4 ? e.Args[3] : null;
        var android = e.Args.Length > 4 ? e.Args[4] : null;
        var result = Prereq.PrereqInstaller.InstallPrerequisities(new System.Net.Mail.MailAddress(e.Args[1], e.Args[2]), ker, android);

        Environment.Exit(result);
      }

      base.OnStartup(e);
    }

    private void TaskScheduler_UnobservedTaskException(object sender, System.Threading.Tasks.UnobservedTaskExceptionEventArgs e)
    {
      e.SetObserved();

      Application.Current.Dispatcher.Invoke(async () =>
      {
        await InstallManager.ReportInstallationFatalError(e.Exception.GetBaseException());

        Application.Current.MainWindow.Close();
      });
    }

    private async void Current_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
    {
      // Marks the exception handled so the application stays alive until the report is sent and
      // the window closes. A report that fails (e.g. offline) is dropped, since rethrowing it here
      // would come back to this handler.
      e.Handled = true;

      try
      {
        await InstallManager.ReportInstallationFatalError(e.Exception);
      }
      catch (Exception)
      {
      }
      Application.Current.MainWindow.Close();
    }
  }
}
