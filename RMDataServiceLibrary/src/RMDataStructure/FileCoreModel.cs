namespace RMDataServiceLibrary.RMDataStructure
{
    using System;

    /// <summary>
    /// Contains Attributes For A File.
    /// </summary>
    public class FileCoreModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileCoreModel"/> class. Initializes a new instance of the
        ///     file_core_model class.
        /// </summary>
        public FileCoreModel()
        {
            // Both ids start as Guid.Empty.
            this.Component_Id = new Guid();
            this.FileID = new Guid();
            this.ActualLocation = string.Empty;
            this.BaseLocation = string.Empty;
            this.FileName = string.Empty;
            this.MD5Hash = string.Empty;
            // new DateTime() is DateTime.MinValue, which stands for no download date.
            this.DownloadDate = new DateTime();
            // Path is not set here and starts null.
            this.Size = 0;
        }

        /// <summary>
        /// Gets or sets the file id.
        /// </summary>
        public Guid FileID { get; set; }

        /// <summary>
        /// Gets or sets the actuallocation.
        /// </summary>
        public string ActualLocation { get; set; }

        /// <summary>
        /// Gets or sets the base location.
        /// </summary>
        public string BaseLocation { get; set; }

        /// <summary>
        /// Gets or sets the component id.
        /// </summary>
        public Guid Component_Id { get; set; }

        /// <summary>
        /// Gets or sets the download date.
        /// </summary>
        public DateTime DownloadDate { get; set; }

        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the md5 hash.
        /// </summary>
        public string MD5Hash { get; set; }

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        public long Size { get; set; }
    }
}
