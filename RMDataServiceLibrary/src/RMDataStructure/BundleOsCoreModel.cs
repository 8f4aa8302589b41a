namespace RMDataServiceLibrary.RMDataStructure
{
    using System;

    /// <summary>
    /// Datastructure for bundle Operating systems
    /// </summary>
    public class BundleOsCoreModel
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the operating system code.
        /// </summary>
        /// <value>The operating system code.</value>
        public string OsCode { get; set; }

        /// <summary>
        /// Gets or sets the name of the os.
        /// </summary>
        /// <value>The name of the os.</value>
        public string OsName { get; set; }

        /// <summary>
        /// Gets or sets the operating system vendor.
        /// </summary>
        /// <value>The operating system vendor.</value>
        public string OsVendor { get; set; }
    }
}
