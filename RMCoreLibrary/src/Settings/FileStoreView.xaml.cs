/*
 * Forwards the browse, OK and cancel button clicks of this settings control to the file store view
 * model in its DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using RMCoreLibrary.Settings.ViewModels;
namespace RMCoreLibrary.Settings
{
	/// <summary>
	/// Interaction logic for FileStoreView.xaml
	/// </summary>
	public partial class FileStoreView : UserControl
	{
		public FileStoreView()
		{
			InitializeComponent();
		}

		private FileStoreViewModel ViewModel
		{
			// The cast throws if DataContext holds another type, and a null DataContext makes each
			// handler throw.
			get { return (FileStoreViewModel)DataContext; }
		}

		private void btnBrowse_Click(object sender, RoutedEventArgs e)
		{
			ViewModel.Browse();
		}

		private void btnOk_Click(object sender, RoutedEventArgs e)
		{
			ViewModel.Move();
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			ViewModel.Cancel();
		}
	}
}
