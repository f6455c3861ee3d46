using System.Windows;
using System.Windows.Controls;

namespace Welnevel.Ted.Installer.Views
{
  /// <summary>
  /// Interaction logic for CancelInstallView.xaml
  /// </summary>
  public partial class CancelInstallView : UserControl
  {
    /// <summary>
    /// Builds the layout from XAML; its behaviour lives in the view model.
    /// </summary>
    public CancelInstallView()
    {
      InitializeComponent();
    }
  }
}
