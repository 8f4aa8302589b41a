namespace Torritix.LORMETO.UI.ViewModel
{
	/// <summary>
	/// This is a static class for bundle caption constants
	/// </summary>
	public static class BundleDummyNames
	{
		/// <summary>
		/// The all components
		/// </summary>
		public const string AllComponents = "All Components";
		/// <summary>
		/// The unassigned components
		/// </summary>
		public const string UnassignedComponents = "Unassigned Components";
		/// <summary>
		/// The selected bundles
		/// </summary>
		public const string SelectedBundles = "Selected Bundles";
	}
}
