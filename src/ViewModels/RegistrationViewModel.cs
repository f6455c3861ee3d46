/*
 * Backs the registration page. Next builds a mail address from Email and Name and registers the
 * installation with it. It then stores the address in the parent view model for the later pages
 * and moves on to directory creation. An address that can't be built keeps the user on the page
 * with a message. A failed registration goes to the error page with its exception.
 */
using System;
using System.Net.Mail;
using DevExpress.Mvvm;

namespace Welnevel.Ted.Installer.ViewModels
{
  public class RegistrationViewModel : NavigationViewModelBase
  {
    private MainWindowViewModel _mainWindowViewModel;
    private string _message;

    public RegistrationViewModel()
    {
      NextCommand = new DelegateCommand(Next);
      CancelCommand = new DelegateCommand(() => _mainWindowViewModel.Navigate("CancelInstallView"));
    }

    private async void Next()
    {
      MailAddress mailAddress;

      try
      {
        // An empty address throws ArgumentException here and a malformed one throws
        // FormatException, as the tests with "" and "jan.example.cz" show.
        mailAddress = new MailAddress(Email, Name);
      }
      catch (Exception ex) when (ex is ArgumentException || ex is FormatException)
      {
        Message = "Zadejte platnou e-mailovou adresu.";
        return;
      }

      try
      {
        await InstallManager.RegisterInstallation(mailAddress);
      }
      catch (Exception ex)
      {
        _mainWindowViewModel.Navigate("ErrorView", ex);
        return;
      }

      _mainWindowViewModel.MailAddress = mailAddress;
      _mainWindowViewModel.Navigate("CreateDirectoriesView");
    }

    protected override void OnNavigatedTo()
    {
      _mainWindowViewModel = (MainWindowViewModel)((ISupportParentViewModel)this).ParentViewModel;
    }

    public string Name { get; set; }
    public string Email { get; set; }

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
