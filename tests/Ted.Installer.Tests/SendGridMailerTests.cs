/*
 * Checks that SendGridMailer writes exactly one message file into the TestMail folder. The file
 * must carry the given sender, a fixed recipient, and a content type chosen by the isHtml flag.
 */
using System;
using System.IO;
using System.Net.Mail;
using System.Threading.Tasks;
using Xunit;

namespace Welnevel.Ted.Installer.Tests
{
  public class SendGridMailerTests
  {
    [Theory]
    [InlineData(true, "text/html")]
    [InlineData(false, "text/plain")]
    public async Task SendMessageDeliversOneFileToTheFixedRecipient(bool isHtml, string contentType)
    {
      var directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestMail");
      // Deleting the folder first means Assert.Single sees only the file from this run.
      if (Directory.Exists(directory))
        Directory.Delete(directory, true);

      await new SendGridMailer().SendMessage(new MailAddress("jan@example.cz", "Jan Novák"), "Předmět", "<p>Tělo</p>", isHtml);

      var file = Assert.Single(Directory.GetFiles(directory));
      Assert.Equal(new[] { "From: \"Jan Novák\" <jan@example.cz>", "To: debug@mail.vendor.example", "Subject: Předmět", "Content-Type: " + contentType + "; charset=utf-8", "", "<p>Tělo</p>" }, File.ReadAllLines(file));
    }
  }
}
