// Stand-in for DevExpress.Mvvm: only the members that Ted.Installer calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace DevExpress.Mvvm
{
  public interface ISupportParentViewModel
  {
    object ParentViewModel { get; set; }
  }

  /// <summary>
  /// How a navigation service hands a view model its parameter and tells it that it was shown.
  /// </summary>
  public interface ISupportNavigation
  {
    object Parameter { get; set; }
    void OnNavigatedTo();
  }

  public interface INavigationService
  {
    void Navigate(string viewType, object parameter, object parentViewModel);
    void GoBack();
  }

  public interface ICurrentWindowService
  {
    void Close();
  }

  /// <summary>
  /// The services registered last win.
  /// </summary>
  public class ServiceContainer
  {
    private readonly List<object> _services = new List<object>();

    public static ServiceContainer Default { get; } = new ServiceContainer();

    public void RegisterService(object service)
    {
      _services.Add(service);
    }

    public T GetService<T>() where T : class
    {
      return _services.OfType<T>().LastOrDefault();
    }
  }

  public class ViewModelBase : INotifyPropertyChanged, ISupportParentViewModel
  {
    public event PropertyChangedEventHandler PropertyChanged;

    object ISupportParentViewModel.ParentViewModel { get; set; }

    /// <summary>
    /// Looks in the one shared container, unlike DevExpress, where each view model has its own
    /// service container filled from its view.
    /// </summary>
    protected T GetService<T>() where T : class
    {
      return ServiceContainer.Default.GetService<T>();
    }

    protected void RaisePropertyChanged(string propertyName)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
  }

  public class NavigationViewModelBase : ViewModelBase, ISupportNavigation
  {
    public object Parameter { get; set; }

    void ISupportNavigation.OnNavigatedTo()
    {
      OnNavigatedTo();
    }

    protected virtual void OnNavigatedTo()
    {
    }
  }

  public class DelegateCommand : ICommand
  {
    private readonly Action _execute;

    public DelegateCommand(Action execute)
    {
      _execute = execute;
    }

    public event EventHandler CanExecuteChanged { add { } remove { } }

    public bool CanExecute(object parameter)
    {
      return true;
    }

    public void Execute(object parameter)
    {
      _execute();
    }
  }

  public class Messenger
  {
    private readonly List<Delegate> _actions = new List<Delegate>();

    public static Messenger Default { get; } = new Messenger();

    /// <summary>
    /// The recipient is ignored, unlike DevExpress, which keeps it so that Unregister can remove
    /// the action.
    /// </summary>
    public void Register<T>(object recipient, Action<T> action)
    {
      _actions.Add(action);
    }

    public void Send<T>(T message)
    {
      foreach (var action in _actions.OfType<Action<T>>().ToList())
        action(message);
    }
  }
}
