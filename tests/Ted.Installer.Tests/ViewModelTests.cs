/*
 * Tests each page's view model without a window. The test class registers itself in the shared
 * service container as both the navigation service and the window service. It records each
 * navigation, GoBack and Close as a name in one list, which the assertions compare. Arrive
 * prepares a view model with the main view model as its parent. xUnit makes a new instance for
 * each test, but the container and the messenger are shared. The container returns the service
 * registered last, so each test's lookups reach its own instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Threading;
using DevExpress.Mvvm;
using Welnevel.Ted.Installer.Messages;
using Welnevel.Ted.Installer.ViewModels;
using Xunit;

namespace Welnevel.Ted.Installer.Tests
{
  /// <summary>
  /// Stands in for the window and the navigation frame, and records what the pages ask of them.
  /// </summary>
  public class ViewModelTests : INavigationService, ICurrentWindowService
  {
    private readonly List<string> _events = new List<string>();
    private readonly MainWindowViewModel _main = new MainWindowViewModel();
    private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    private object _parent;

    public ViewModelTests()
    {
      // Registering last makes this instance win GetService over the instances of earlier tests
      // and over any other registered services.
      ServiceContainer.Default.RegisterService(this);
    }

    void INavigationService.Navigate(string viewType, object parameter, object parentViewModel)
    {
      // Kept so that a test can check that a page passes the main view model as the parent.
      _parent = parentViewModel;
      _events.Add(viewType);
    }

    void INavigationService.GoBack()
    {
      _events.Add("GoBack");
    }

    void ICurrentWindowService.Close()
    {
      _events.Add("Close");
    }

    /// <summary>
    /// Hands the view model its parent and parameter, as the navigation frame does.
    /// </summary>
    private T Arrive<T>(object parameter = null) where T : NavigationViewModelBase, new()
    {
      // The parent and the parameter must be set before OnNavigatedTo, which reads them.
      var viewModel = new T();
      ((ISupportParentViewModel)viewModel).ParentViewModel = _main;
      ((ISupportNavigation)viewModel).Parameter = parameter;
      ((ISupportNavigation)viewModel).OnNavigatedTo();
      return viewModel;
    }

    [Fact]
    public void WelcomeGoesOnToRegistrationOrToCancel()
    {
      var welcome = Arrive<WelcomeViewModel>();
      welcome.NextCommand.Execute(null);
      welcome.CancelCommand.Execute(null);

      Assert.Equal(new[] { "RegistrationView", "CancelInstallView" }, _events);
      Assert.Same(_main, _parent);
    }

    [Theory]
    [InlineData("")]
    [InlineData("jan.example.cz")]
    public void RegistrationWithAnEmptyOrInvalidEmailShowsAMessageAndStays(string email)
    {
      var registration = Arrive<RegistrationViewModel>();
      registration.Name = "Jan Novák";
      registration.Email = email;
      // Both inputs throw in the MailAddress constructor before the async Next reaches its first
      // await, so Message is already set when Execute returns.
      registration.NextCommand.Execute(null);

      Assert.NotNull(registration.Message);
      Assert.Empty(_events);
    }

    [Fact]
    public void CreateDirectoriesCreatesTheParentsAndGoesToInstall()
    {
      var createDirectories = Arrive<CreateDirectoriesViewModel>();
      createDirectories.InstallationDirectory = Path.Combine(_folder, "Programy", "TED");
      createDirectories.NextCommand.Execute(null);

      Assert.True(Directory.Exists(createDirectories.InstallationDirectory));
      Assert.Equal(new[] { "InstallView" }, _events);
    }

    [Fact]
    public void CreateDirectoriesShowsAMessageForAPathThatCantBeCreated()
    {
      Directory.CreateDirectory(_folder);
      // The file named soubor makes the parent of the target a file, so CreateDirectory throws.
      File.WriteAllText(Path.Combine(_folder, "soubor"), "");
      var createDirectories = Arrive<CreateDirectoriesViewModel>();
      createDirectories.InstallationDirectory = Path.Combine(_folder, "soubor", "TED");
      createDirectories.NextCommand.Execute(null);

      Assert.NotNull(createDirectories.Message);
      Assert.Empty(_events);
    }

    [Fact]
    public void InstallRunsTheSetupsBesideTheInstallerAndCompletes()
    {
      var log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "install.log");
      File.Delete(log);
      // The setups are written beside the test binary because InstallViewModel looks for them in
      // the base directory.
      PrereqInstallerTests.WriteSetup(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ker.exe"), log);
      PrereqInstallerTests.WriteSetup(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "android.exe"), log);
      _main.MailAddress = new MailAddress("jan@example.cz", "Jan Novák");
      Arrive<InstallViewModel>();

      // InstallViewModel runs the setups on a worker task, so this waits up to 30 seconds for the
      // first navigation.
      Assert.True(SpinWait.SpinUntil(() => _events.Count > 0, 30000));
      Assert.Equal(new[] { "CompletedView" }, _events);
      Assert.Equal(new[] { "ker.exe", "android.exe" }, File.ReadAllLines(log));
    }

    [Fact]
    public void CancelInstallGoesBack()
    {
      Arrive<CancelInstallViewModel>().GoBackCommand.Execute(null);

      Assert.Equal(new[] { "GoBack" }, _events);
    }

    [Fact]
    public void CancelInstallBroadcastsTheCancelBeforeClosing()
    {
      // The messenger is shared, so this action stays registered after the test ends; its entry
      // must come before Close.
      Messenger.Default.Register<CancelInstallationMessage>(this, message => _events.Add("CancelInstallationMessage"));
      Arrive<CancelInstallViewModel>().CloseCommand.Execute(null);

      Assert.Equal(new[] { "CancelInstallationMessage", "Close" }, _events);
    }

    [Fact]
    public void CompletedCloses()
    {
      Arrive<CompletedViewModel>().CloseCommand.Execute(null);

      Assert.Equal(new[] { "Close" }, _events);
    }

    [Fact]
    public void ErrorShowsTheMessageAndCloses()
    {
      var error = Arrive<ErrorViewModel>(new Exception("Chyba"));
      error.CloseCommand.Execute(null);

      Assert.Equal("Chyba", error.Message);
      Assert.Equal(new[] { "Close" }, _events);
    }
  }
}
