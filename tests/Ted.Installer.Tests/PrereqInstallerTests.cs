/*
 * Tests the prerequisite runner with small shell scripts named like the setups. Each script
 * appends its file name to a shared log, so the lines of the log show which setups ran and in what
 * order. xUnit makes a new instance for each test, so each test gets its own fresh folder under
 * the temp directory.
 */
using System.Diagnostics;
using System.IO;
using System.Net.Mail;
using Welnevel.Ted.Installer.Prereq;
using Xunit;

namespace Welnevel.Ted.Installer.Tests
{
  public class PrereqInstallerTests
  {
    private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
    private readonly MailAddress _mailAddress = new MailAddress("jan@example.cz", "Jan Novák");

    /// <summary>
    /// Writes an executable setup that appends its name to log and succeeds.
    /// </summary>
    internal static string WriteSetup(string path, string log)
    {
      // The #! line and chmod make the script runnable by Process.Start where a Unix shell exists,
      // and quoting keeps a log path with spaces as one argument.
      File.WriteAllText(path, "#!/bin/sh\necho " + Path.GetFileName(path) + " >> '" + log + "'\n");
      Process.Start("chmod", "+x '" + path + "'").WaitForExit();
      return path;
    }

    [Fact]
    public void RunsBothSetupsInOrder()
    {
      var log = Path.Combine(_folder, "log");
      var result = PrereqInstaller.InstallPrerequisities(_mailAddress, WriteSetup(Path.Combine(_folder, "ker.exe"), log), WriteSetup(Path.Combine(_folder, "android.exe"), log));

      Assert.Equal(0, result);
      Assert.Equal(new[] { "ker.exe", "android.exe" }, File.ReadAllLines(log));
    }

    [Fact]
    public void SkipsASetupThatIsNotGiven()
    {
      var log = Path.Combine(_folder, "log");
      var result = PrereqInstaller.InstallPrerequisities(_mailAddress, null, WriteSetup(Path.Combine(_folder, "android.exe"), log));

      Assert.Equal(0, result);
      Assert.Equal(new[] { "android.exe" }, File.ReadAllLines(log));
    }
  }
}
