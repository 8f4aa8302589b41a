using System.Windows.Controls;
namespace RMCoreLibrary.Settings
{
	/// <summary>
	/// Interaction logic for FileStoreView.xaml
	/// </summary>
	public partial class FileStoreView : UserControl
	{
		public FileStoreView()
		{
			// Builds the named Divider and buttons; they are null until this runs.
			InitializeComponent();
		}
	}
}
