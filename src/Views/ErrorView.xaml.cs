using System.Windows;
using System.Windows.Controls;

namespace Welnevel.Ted.Installer.Views
{
  /// <summary>
  /// Interaction logic for ErrorView.xaml
  /// </summary>
  public partial class ErrorView : UserControl
  {
    /// <summary>
    /// Builds the layout from XAML; behaviour lives in the view model.
    /// </summary>
    public ErrorView()
    {
      InitializeComponent();
    }
  }
}
