using System.Windows;
using System.Windows.Controls;

namespace Welnevel.Ted.Installer.Views
{
  /// <summary>
  /// Interaction logic for WelcomeView.xaml
  /// </summary>
  public partial class WelcomeView : UserControl
  {
    /// <summary>
    /// Builds the layout from XAML; its behaviour lives in the view model.
    /// </summary>
    public WelcomeView()
    {
      InitializeComponent();
    }
  }
}
