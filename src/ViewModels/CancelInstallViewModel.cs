/*
 * Backs the cancel confirmation step. Closing broadcasts a CancelInstallationMessage and then asks
 * the main window view model to close, while going back returns to the previous navigation page.
 */
using DevExpress.Mvvm;
using Welnevel.Ted.Installer.Messages;

namespace Welnevel.Ted.Installer.ViewModels
{
  public class CancelInstallViewModel : NavigationViewModelBase
  {
    private MainWindowViewModel _mainWindowViewModel;

    public CancelInstallViewModel()
    {
      CloseCommand = new DelegateCommand(Close);
      GoBackCommand = new DelegateCommand(() => GetService<INavigationService>().GoBack());
    }

    private void Close()
    {
      // Sent before the close request so that subscribers can react to the cancellation while the
      // window is still open.
      Messenger.Default.Send<CancelInstallationMessage>(new CancelInstallationMessage());

      _mainWindowViewModel.RequestClose();
    }

    protected override void OnNavigatedTo()
    {
      // The parent is cached here, so Close runs on a null field if it is invoked before
      // navigation.
      _mainWindowViewModel = (MainWindowViewModel)((ISupportParentViewModel)this).ParentViewModel;
    }

    public System.Windows.Input.ICommand CloseCommand { get; private set; }
    public System.Windows.Input.ICommand GoBackCommand { get; private set; }
  }
}
