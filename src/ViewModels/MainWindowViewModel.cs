using System.Net.Mail;
using DevExpress.Mvvm;

namespace Welnevel.Ted.Installer.ViewModels
{
  /// <summary>
  /// The parent of every page's view model.
  /// </summary>
  public class MainWindowViewModel : ViewModelBase
  {
    /// <summary>
    /// The address registered on the registration page.
    /// </summary>
    public MailAddress MailAddress { get; set; }

    public void Navigate(string view, object parameter = null)
    {
      GetService<INavigationService>().Navigate(view, parameter, this);
    }

    public void RequestClose()
    {
      GetService<ICurrentWindowService>().Close();
    }
  }
}
