/*
 * Builds HTML e-mail reports about an installation and sends them through the shared mailer. Each
 * public entry point first gathers a machine snapshot: the external IP address and location come
 * from a web lookup, then the ComputerInformation constructor reads the machine name, OS,
 * processor, memory and screen data locally. Registration and ordinary error reports are sent from
 * the user's registration address, while fatal reports, which have no user address, go from a
 * fixed installer address. Registration and error bodies share the same field layout.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Net.Mail;
using Microsoft.VisualBasic.Devices;
using System.Management;
using System.Net;
using Newtonsoft.Json;

namespace Welnevel.Ted.Installer
{
  public static class InstallManager
  {
    /// <summary>
    /// One mailer instance is shared by all three report methods.
    /// </summary>
    private static readonly SendGridMailer Mailer = new SendGridMailer();
    /// <summary>
    /// Appears in every subject and as the configuration line in every message body.
    /// </summary>
    private const string DistributionName = "VALVIVIO";

    public static async Task RegisterInstallation(MailAddress mailAddress)
    {
      var subject = String.Format("[TED-INSTALACE] {0}: Nová instalace - {1}", DistributionName, mailAddress.DisplayName);
      var message = await CreateRegistrationMessageAsync(mailAddress.DisplayName, mailAddress.Address);

      // The registering user's address becomes the sender; the recipient is set inside the mailer.
      await Mailer.SendMessage(mailAddress, subject, message, true);
    }

    public static async Task ReportInstallationError(MailAddress mailAddress, string message, System.Exception exception)
    {
      // If the IP lookup or the processor query throws, the exception surfaces here before any
      // message is built, and nothing is sent.
      var info = await GetComputerInformationAsync();

      string subject = String.Format("Ted.Installer-{0}: {1} - chyba v průběhu instalace", DistributionName, mailAddress.DisplayName);
      string text = CreateErrorMessage(info, message, exception, mailAddress);

      await Mailer.SendMessage(mailAddress, subject, text, true);
    }

    public static async Task ReportInstallationFatalError(System.Exception exception)
    {
      var info = await GetComputerInformationAsync();
      var subject = String.Format("Ted.Installer-{3}: {0}\\{1}\\{2} - Fatal", info.MachineName, info.Domain, info.UserName, DistributionName);
      // The exception's own message fills the message line, and because no MailAddress is passed,
      // the registration name and e-mail lines are left out.
      var text = CreateErrorMessage(info, exception.Message, exception);

      await Mailer.SendMessage(new MailAddress("installer@vendor.example"), subject, text, true);
    }

    private static async Task<string> CreateRegistrationMessageAsync(string name, string email)
    {
      var info = await GetComputerInformationAsync();

      StringBuilder text = new StringBuilder();
      text.Append("<p>Nová instalace aplikací TED:<br/><br/></p>");
      text.AppendFormat("<p>Datum: <b>{0:G}</b><br/>", DateTime.Now);
      text.AppendFormat("Konfigurace: <b>{0}</b><br/>", DistributionName);
      text.AppendFormat("Počítač: <b>{0}</b><br/>", info.MachineName);
      text.AppendFormat("Doména: <b>{0}</b><br/>", info.Domain);
      text.AppendFormat("Uživatel: <b>{0}</b><br/>", info.UserName);
      text.AppendFormat("Registrační jméno: <b>{0}</b><br/>", name);
      text.AppendFormat("Registrační e-mail: <b>{0}</b><br/>", email);
      text.AppendFormat("Operační systém: <b>{0}</b><br/>", info.OperatingSystem);
      text.AppendFormat("Procesor: <b>{0} (počer jader: {1}; počet logických procesorů: {2})</b><br/>", info.Processor, info.ProcessorCoresCount, info.ProcessorLogicalCoresCount);
      // Converts bytes to gigabytes with one decimal place: 8,589,934,592 / 1024 / 1024 / 1024 =
      // 8.0.
      text.AppendFormat("RAM: <b>{0:n1} GB</b><br/>", info.RAM / 1024.0 / 1024.0 / 1024.0);
      text.AppendFormat("Rozlišení monitoru: <b>{0}x{1}</b><br/>", info.HorizontalScreenResolution, info.VerticalScreenResolution);
      text.AppendFormat("IP adresa: <b>{0}</b><br/>", info.IPAddress);
      text.AppendFormat("Město: <b>{0}</b><br/>", info.City);
      // Latitude and longitude come from the IP lookup response and appear both as text and,
      // space-separated, in the link query.
      text.AppendFormat("Souřadnice: <b>{0} {1}</b> (<a href=\"http://mapy.cz/?q={0} {1}\" target=\"mapycz\">Mapy.cz</a>)</p>", info.Latitude, info.Longitude);

      return text.ToString();
    }

    /// <summary>
    /// The registration name and e-mail lines appear only when mailAddress is non-null.
    /// </summary>
    private static string CreateErrorMessage(ComputerInformation info, string message, System.Exception exception, MailAddress mailAddress = null)
    {
      StringBuilder text = new StringBuilder();
      text.Append("<p>V průběhu instalací aplikací TED došlo k chybě:<br/><br/></p>");
      text.AppendFormat("<p>Datum: <b>{0:G}</b><br/>", DateTime.Now);
      text.AppendFormat("Konfigurace: <b>{0}</b><br/>", DistributionName);
      text.AppendFormat("Počítač: <b>{0}</b><br/>", info.MachineName);
      text.AppendFormat("Doména: <b>{0}</b><br/>", info.Domain);
      text.AppendFormat("Uživatel: <b>{0}</b><br/>", info.UserName);

      if (mailAddress != null)
      {
        text.AppendFormat("Registrační jméno: <b>{0}</b><br/>", mailAddress.DisplayName);
        text.AppendFormat("Registrační e-mail: <b>{0}</b><br/>", mailAddress.Address);
      }

      text.AppendFormat("Operační systém: <b>{0}</b><br/>", info.OperatingSystem);
      text.AppendFormat("Procesor: <b>{0} (počer jader: {1}; počet logických procesorů: {2})</b><br/>", info.Processor, info.ProcessorCoresCount, info.ProcessorLogicalCoresCount);
      text.AppendFormat("RAM: <b>{0:n1} GB</b><br/>", info.RAM / 1024.0 / 1024.0 / 1024.0);
      text.AppendFormat("Rozlišení monitoru: <b>{0}x{1}</b><br/>", info.HorizontalScreenResolution, info.VerticalScreenResolution);
      text.AppendFormat("IP adresa: <b>{0}</b><br/>", info.IPAddress);
      text.AppendFormat("Město: <b>{0}</b><br/>", info.City);
      text.AppendFormat("Souřadnice: <b>{0} {1}</b> (<a href=\"http://mapy.cz/?q={0} {1}\" target=\"mapycz\">Mapy.cz</a>)</br></br>", info.Latitude, info.Longitude);

      text.AppendFormat("<p>Zpráva: <b>{0}</b><br/></p>", message);
      // Formatting the exception calls its ToString, which includes the type, message, inner
      // exceptions and stack trace.
      text.AppendFormat("<p>Výjimka:<br/>{0}</p>", exception);

      return text.ToString();
    }

    private static async Task<ComputerInformation> GetComputerInformationAsync()
    {
      // The network lookup runs first, and its result is then combined with the local data in the
      // constructor.
      var ipInfo = await GetExternalIPAddressInfo();

      return new ComputerInformation(ipInfo);
    }

    private static async Task<IPInfo> GetExternalIPAddressInfo()
    {
      using (WebClient client = new WebClient())
      {
        // Downloads the JSON response describing the caller's public address; any network error
        // propagates to the report method.
        var text = await client.DownloadStringTaskAsync("http://ip-api.com/json");

        // Json.NET matches property names case-insensitively by default, so the lower-case JSON
        // keys fill these Pascal-case properties.
        return JsonConvert.DeserializeObject<IPInfo>(text);
      }
    }

    /// <summary>
    /// Mirrors the lookup's JSON response; ComputerInformation reads only Query, City, Lat and Lon
    /// from it.
    /// </summary>
    public class IPInfo
    {
      public string As { get; set; }
      public string City { get; set; }
      public string Country { get; set; }
      public string CountryCode { get; set; }
      public string Isp { get; set; }
      public double Lat { get; set; }
      public double Lon { get; set; }
      public string Org { get; set; }
      public string Query { get; set; }
      public string Region { get; set; }
      public string RegionName { get; set; }
      public string Status { get; set; }
      public string Timezone { get; set; }
      public string Zip { get; set; }
    }

    /// <summary>
    /// A snapshot built once per report; every value is fixed in the constructor and read-only
    /// afterwards.
    /// </summary>
    private class ComputerInformation
    {
      public string MachineName { get; private set; }
      public string Domain { get; private set; }
      public string UserName { get; private set; }
      public string OperatingSystem { get; private set; }
      public string Processor { get; private set; }
      public string ProcessorCoresCount { get; private set; }
      public string ProcessorLogicalCoresCount { get; private set; }
      public ulong RAM { get; private set; }
      public double HorizontalScreenResolution { get; private set; }
      public double VerticalScreenResolution { get; private set; }
      public string IPAddress { get; private set; }
      public string City { get; private set; }
      public double Latitude { get; private set; }
      public double Longitude { get; private set; }

      public ComputerInformation(IPInfo ipInfo)
      {
        var info = new ComputerInfo();
        ManagementObject cpu;
        using (var searcher = new ManagementObjectSearcher("select * from Win32_Processor"))
        using (var processors = searcher.Get())
        {
          // First throws if WMI returns no processor; on a machine with several processor sockets,
          // only the first entry is described.
          cpu = processors.Cast<ManagementObject>().First();
        }

        MachineName = Environment.MachineName;
        Domain = Environment.UserDomainName;
        UserName = Environment.UserName;
        // On a 64-bit system this gives "<OS name> x64 (<OS version>)"; a 32-bit system gives x86
        // in that position.
        OperatingSystem = String.Format("{0} x{1} ({2})", info.OSFullName, Environment.Is64BitOperatingSystem ? 64 : 86, Environment.OSVersion);
        Processor = cpu["Name"].ToString();
        ProcessorCoresCount = cpu["NumberOfCores"].ToString();
        ProcessorLogicalCoresCount = cpu["NumberOfLogicalProcessors"].ToString();
        RAM = info.TotalPhysicalMemory;
        // The virtual screen spans all monitors in device-independent units, so two 1920-wide
        // monitors side by side at 100% scaling report 3840.
        HorizontalScreenResolution = SystemParameters.VirtualScreenWidth;
        VerticalScreenResolution = SystemParameters.VirtualScreenHeight;
        IPAddress = ipInfo.Query;
        City = ipInfo.City;
        Latitude = ipInfo.Lat;
        Longitude = ipInfo.Lon;
      }
    }
  }
}
