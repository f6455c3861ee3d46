/*
 * Shows the message of the exception that arrives as the navigation parameter, and closes the
 * window on request. The parent view model is taken on arrival, so Close works only after
 * OnNavigatedTo.
 */
using System;
using DevExpress.Mvvm;

namespace Welnevel.Ted.Installer.ViewModels
{
  public class ErrorViewModel : NavigationViewModelBase
  {
    private MainWindowViewModel _mainWindowViewModel;
    private string _message;

    public ErrorViewModel()
    {
      CloseCommand = new DelegateCommand(() => _mainWindowViewModel.RequestClose());
    }

    /// <summary>
    /// The navigation parameter is the exception that ended the installation.
    /// </summary>
    protected override void OnNavigatedTo()
    {
      _mainWindowViewModel = (MainWindowViewModel)((ISupportParentViewModel)this).ParentViewModel;
      // The parameter must be an Exception, because any other object fails this cast.
      Message = ((Exception)Parameter).Message;
    }

    public string Message
    {
      get { return _message; }
      private set
      {
        _message = value;
        RaisePropertyChanged("Message");
      }
    }

    public System.Windows.Input.ICommand CloseCommand { get; private set; }
  }
}
