/*
 * Backs the final page, whose close command asks the parent main window view model, captured when
 * the page is navigated to, to close.
 */
using DevExpress.Mvvm;

namespace Welnevel.Ted.Installer.ViewModels
{
  public class CompletedViewModel : NavigationViewModelBase
  {
    private MainWindowViewModel _mainWindowViewModel;

    public CompletedViewModel()
    {
      CloseCommand = new DelegateCommand(() => _mainWindowViewModel.RequestClose());
    }

    protected override void OnNavigatedTo()
    {
      _mainWindowViewModel = (MainWindowViewModel)((ISupportParentViewModel)this).ParentViewModel;
    }

    public System.Windows.Input.ICommand CloseCommand { get; private set; }
  }
}
