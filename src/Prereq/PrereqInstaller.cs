using System;
using System.Diagnostics;
using System.Net.Mail;
using System.Threading.Tasks;

namespace Welnevel.Ted.Installer.Prereq
{
  public static class PrereqInstaller
  {
    /// <summary>
    /// Runs the KER and then the Android setup, each one that is given, and waits for it. Returns 0
    /// when all succeed, else the exit code of the first that fails, or 1 when one can't start.
    /// </summary>
    public static int InstallPrerequisities(MailAddress mailAddress, string ker, string android)
    {
      foreach (var setup in new[] { ker, android })
      {
        if (setup == null)
          continue;

        int result;

        try
        {
          using (var process = Process.Start(setup))
          {
            process.WaitForExit();
            result = process.ExitCode;
          }
        }
        catch (Exception ex)
        {
          Report(mailAddress, String.Format("Instalaci {0} nelze spustit.", setup), ex);
          return 1;
        }

        if (result != 0)
        {
          Report(mailAddress, String.Format("Instalace {0} skončila s kódem {1}.", setup, result), null);
          return result;
        }
      }

      return 0;
    }

    /// <summary>
    /// Sends the report off the calling thread and waits for it: App calls this on the UI thread,
    /// where awaiting the report would deadlock. A report that fails changes no result.
    /// </summary>
    private static void Report(MailAddress mailAddress, string message, Exception exception)
    {
      try
      {
        Task.Run(() => InstallManager.ReportInstallationError(mailAddress, message, exception)).Wait();
      }
      catch (AggregateException)
      {
      }
    }
  }
}
