/*
 * Lists the files of one local folder through FileIOOperations, serving as Payload's local
 * listing.
 */
using System;
using System.Collections.Generic;
using Utilities;

namespace PluginPayload
{
    public sealed class LocalFileListingProvider : IFileListingProvider
    {
        public string RootPath
        {
            get;
            private set;
        }

        /// <summary>
        /// The root is stored as given, without checks; Payload passes the LocalPayloadRoot value
        /// that is current at construction.
        /// </summary>
        public LocalFileListingProvider(string strLocalFileRootPath)
        {
            RootPath = strLocalFileRootPath;
        }

        #region Interface: IFileListingProvider

        public ICollection<String> GetFileListing()
        {
            return FileIOOperations.FindAllFilesInDirectory(RootPath, false);
        }

        #endregion
    }
}
