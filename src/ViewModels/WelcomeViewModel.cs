/*
 * Backs the first page. Next goes to registration and Cancel to the cancel page, both through the
 * parent view model that OnNavigatedTo sets, so neither command works before navigation has
 * arrived.
 */
using DevExpress.Mvvm;

namespace Welnevel.Ted.Installer.ViewModels
{
  public class WelcomeViewModel : NavigationViewModelBase
  {
    private MainWindowViewModel _mainWindowViewModel;

    public WelcomeViewModel()
    {
      NextCommand = new DelegateCommand(() => _mainWindowViewModel.Navigate("RegistrationView"));
      CancelCommand = new DelegateCommand(() => _mainWindowViewModel.Navigate("CancelInstallView"));
    }

    protected override void OnNavigatedTo()
    {
      _mainWindowViewModel = (MainWindowViewModel)((ISupportParentViewModel)this).ParentViewModel;
    }

    public System.Windows.Input.ICommand NextCommand { get; private set; }
    public System.Windows.Input.ICommand CancelCommand { get; private set; }
  }
}
