using System.Windows;
using System.Windows.Controls;

namespace Welnevel.Ted.Installer.Views
{
  /// <summary>
  /// Interaction logic for InstallView.xaml
  /// </summary>
  public partial class InstallView : UserControl
  {
    /// <summary>
    /// Builds the layout from XAML; its behaviour lives in the view model.
    /// </summary>
    public InstallView()
    {
      InitializeComponent();
    }
  }
}
