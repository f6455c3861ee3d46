using System;
using System.IO;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using Welnevel.Ted.Installer.Prereq;

namespace Welnevel.Ted.Installer.ViewModels
{
  public class InstallViewModel : NavigationViewModelBase
  {
    private MainWindowViewModel _mainWindowViewModel;

    /// <summary>
    /// Installs the prerequisites that lie beside the installer as soon as the page is shown, off
    /// the UI thread.
    /// </summary>
    protected override async void OnNavigatedTo()
    {
      _mainWindowViewModel = (MainWindowViewModel)((ISupportParentViewModel)this).ParentViewModel;

      var mailAddress = _mainWindowViewModel.MailAddress;
      var folder = AppDomain.CurrentDomain.BaseDirectory;
      var result = await Task.Run(() => PrereqInstaller.InstallPrerequisities(mailAddress, Path.Combine(folder, "ker.exe"), Path.Combine(folder, "android.exe")));

      if (result == 0)
        _mainWindowViewModel.Navigate("CompletedView");
      else
        _mainWindowViewModel.Navigate("ErrorView", new Exception(String.Format("Instalace prerekvizit skončila s chybou {0}.", result)));
    }
  }
}
