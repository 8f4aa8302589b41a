/*
 * Holds two export flags and a bundle name in one shared instance that starts cleared and can be
 * cleared again through Reset.
 */
namespace Utilities
{
	public class ExportLWDPOptionDataModel
	{
		private bool forceOption;
		private bool combineOption;

		private string currentBundleName;
		/// <summary>
		/// The private constructor stops outside code from making instances, so callers share the
		/// settings held here.
		/// </summary>
		public static ExportLWDPOptionDataModel INSTANCE = new ExportLWDPOptionDataModel();

		private ExportLWDPOptionDataModel()
		{
			Reset();
		}

		public void Reset()
		{
			forceOption = false;
			combineOption = false;
			currentBundleName = "";
		}

		public bool ForceOption
		{
			get { return forceOption; }
			set { forceOption = value; }
		}

		public bool CombineOption
		{
			get { return combineOption; }
			set { combineOption = value; }
		}

		public string CurrentBundleName
		{
			get { return currentBundleName; }
			set { currentBundleName = value; }
		}
	}
}
