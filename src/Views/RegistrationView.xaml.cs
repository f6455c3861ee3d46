using System.Windows;
using System.Windows.Controls;

namespace Welnevel.Ted.Installer.Views
{
  /// <summary>
  /// Interaction logic for RegistrationView.xaml
  /// </summary>
  public partial class RegistrationView : UserControl
  {
    /// <summary>
    /// Builds the layout from XAML; its behaviour lives in the view model.
    /// </summary>
    public RegistrationView()
    {
      InitializeComponent();
    }
  }
}
