// Stand-in for DevExpress.Xpf.Core and DevExpress.Xpf.WindowsUI: a plain WPF window and frame, with
// no themes.
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm;

namespace DevExpress.Xpf.Core
{
  public class DXWindow : Window, ICurrentWindowService
  {
    public DXWindow()
    {
      ServiceContainer.Default.RegisterService(this);
    }
  }

  public static class ThemeManager
  {
    public static string ApplicationThemeName { get; set; }
  }
}

namespace DevExpress.Xpf.WindowsUI
{
  public class NavigationFrame : Frame, INavigationService
  {
    public NavigationFrame()
    {
      ServiceContainer.Default.RegisterService(this);
      // The first view gets the frame's DataContext as its parent view model.
      Loaded += (sender, e) =>
      {
        if (Content == null)
          Navigate(StartView, null, DataContext);
      };
    }

    /// <summary>
    /// The name of the view shown first.
    /// </summary>
    public string StartView { get; set; }

    /// <summary>
    /// Creates the view named viewType from the entry assembly; its view model is the view's
    /// DataContext.
    /// </summary>
    public void Navigate(string viewType, object parameter, object parentViewModel)
    {
      var view = (FrameworkElement)Activator.CreateInstance(Assembly.GetEntryAssembly().GetTypes().First(t => t.Name == viewType));

      if (view.DataContext is ISupportParentViewModel child)
        child.ParentViewModel = parentViewModel;

      if (view.DataContext is ISupportNavigation navigation)
      {
        navigation.Parameter = parameter;
        navigation.OnNavigatedTo();
      }

      Navigate(view);
    }
  }
}
