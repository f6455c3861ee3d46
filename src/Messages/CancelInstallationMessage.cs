/*
 * Carries no data; it is broadcast through the messenger when the installation is cancelled.
 */
namespace Welnevel.Ted.Installer.Messages
{
  public class CancelInstallationMessage
  {
  }
}
