using System.Windows;
using System.Windows.Controls;

namespace Welnevel.Ted.Installer.Views
{
  /// <summary>
  /// Interaction logic for CompletedView.xaml
  /// </summary>
  public partial class CompletedView : UserControl
  {
    /// <summary>
    /// Builds the layout from XAML; its behaviour lives in the view model.
    /// </summary>
    public CompletedView()
    {
      InitializeComponent();
    }
  }
}
