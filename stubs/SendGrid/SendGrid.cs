// Stand-in for the old SendGrid Web API client: instead of sending, it delivers each message as
// one file into the folder that the MailDirectory app setting names.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Threading.Tasks;

namespace SendGrid
{
  public class SendGridMessage
  {
    internal readonly List<string> To = new List<string>();

    public MailAddress From { get; set; }
    public string Subject { get; set; }
    public string Html { get; set; }
    public string Text { get; set; }

    public void AddTo(string address)
    {
      To.Add(address);
    }
  }

  public class Web
  {
    public Web(NetworkCredential credentials)
    {
    }

    public Task DeliverAsync(SendGridMessage message)
    {
      var directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["MailDirectory"]);
      var isHtml = message.Html != null;
      var text = String.Format("From: {0}\r\nTo: {1}\r\nSubject: {2}\r\nContent-Type: {3}; charset=utf-8\r\n\r\n{4}",
        message.From, String.Join(", ", message.To), message.Subject, isHtml ? "text/html" : "text/plain", isHtml ? message.Html : message.Text);

      Directory.CreateDirectory(directory);
      File.WriteAllText(Path.Combine(directory, Guid.NewGuid() + ".eml"), text, Encoding.UTF8);

      return Task.FromResult(0);
    }
  }
}
