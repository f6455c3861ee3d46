/*
 * Wraps SendGrid delivery. Each send builds a message with either an HTML or a plain-text body and
 * addresses it to one fixed recipient. It then delivers the message through the Web transport,
 * using credentials created anew on every call.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Mail;
using SendGrid;
using System.Net;

namespace Welnevel.Ted.Installer
{
  public class SendGridMailer
  {
    public async Task SendMessage(string subject, string text, bool isHtml)
    {
      // Convenience overload that sends from the installer's own fixed sender address, with the
      // display name TED.
      await SendMessage(new MailAddress("installer@vendor.example", "TED"), subject, text, isHtml);
    }

    public async Task SendMessage(MailAddress from, string subject, string text, bool isHtml)
    {
      var msg = CreateSendGridMessage(from, subject, text, isHtml);

      var credentials = new NetworkCredential("SENDGRID_USERNAME", "SENDGRID_PASSWORD");
      var transportWeb = new Web(credentials);

      await transportWeb.DeliverAsync(msg);
    }

    private SendGridMessage CreateSendGridMessage(MailAddress from, string subject, string text, bool isHtml)
    {
      var myMessage = new SendGridMessage
      {
        From = from,
        Subject = subject
      };

      // Only one body is set, chosen by isHtml; the other stays unset.
      if (isHtml)
      {
        myMessage.Html = text;
      }
      else
      {
        myMessage.Text = text;
      }

      // Every message goes to this single recipient, whatever the sender.
      myMessage.AddTo("debug@mail.vendor.example");

      return myMessage;
    }
  }
}
