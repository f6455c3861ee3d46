using System.Windows;
using System.Windows.Controls;

namespace Welnevel.Ted.Installer.Views
{
  /// <summary>
  /// Interaction logic for CreateDirectoriesView.xaml
  /// </summary>
  public partial class CreateDirectoriesView : UserControl
  {
    /// <summary>
    /// Builds the layout from XAML; its behaviour lives in the matching view model.
    /// </summary>
    public CreateDirectoriesView()
    {
      InitializeComponent();
    }
  }
}
