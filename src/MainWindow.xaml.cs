/*
 * Hosts the installer's main window and, after loading its XAML, switches the DevExpress
 * application theme to MetropolisLight.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welnevel.Ted.Installer
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public partial class MainWindow : DevExpress.Xpf.Core.DXWindow
  {
    public MainWindow()
    {
      InitializeComponent();

      DevExpress.Xpf.Core.ThemeManager.ApplicationThemeName = "MetropolisLight";
    }
  }
}
