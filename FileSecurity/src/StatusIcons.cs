using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace FileSecurity
{
	/// <summary>
	/// The system icons the warning dialogs show as their status.
	/// </summary>
	internal static class StatusIcons
	{
		public static ImageSource FromIcon(Icon icon)
		{
			return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
		}
	}
}
