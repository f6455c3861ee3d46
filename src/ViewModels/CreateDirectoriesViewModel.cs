/*
 * Backs the page that creates the installation directory. It proposes a TED folder under Program
 * Files. Next creates that folder and goes to the install page, or shows why it failed in Message
 * and stays. Cancel goes to the cancel page. Both commands use the parent view model that
 * OnNavigatedTo stores, so they work only after navigation has arrived here.
 */
using System;
using System.IO;
using DevExpress.Mvvm;

namespace Welnevel.Ted.Installer.ViewModels
{
  public class CreateDirectoriesViewModel : NavigationViewModelBase
  {
    private MainWindowViewModel _mainWindowViewModel;
    private string _message;

    public CreateDirectoriesViewModel()
    {
      InstallationDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "TED");
      NextCommand = new DelegateCommand(Next);
      CancelCommand = new DelegateCommand(() => _mainWindowViewModel.Navigate("CancelInstallView"));
    }

    private void Next()
    {
      try
      {
        // Creates all missing parents too.
        Directory.CreateDirectory(InstallationDirectory);
      }
      catch (Exception ex)
      {
        // Staying on the page lets the user edit the path and try again.
        Message = String.Format("Adresář {0} nelze vytvořit: {1}", InstallationDirectory, ex.Message);
        return;
      }

      _mainWindowViewModel.Navigate("InstallView");
    }

    protected override void OnNavigatedTo()
    {
      _mainWindowViewModel = (MainWindowViewModel)((ISupportParentViewModel)this).ParentViewModel;
    }

    public string InstallationDirectory { get; set; }

    public string Message
    {
      get { return _message; }
      private set
      {
        _message = value;
        RaisePropertyChanged("Message");
      }
    }

    public System.Windows.Input.ICommand NextCommand { get; private set; }
    public System.Windows.Input.ICommand CancelCommand { get; private set; }
  }
}
