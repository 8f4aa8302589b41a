/*
 * Common contract for the remote and local file listings used by Payload.
 */
using System;
using System.Collections.Generic;

namespace PluginPayload
{
    public interface IFileListingProvider
    {
        ICollection<String> GetFileListing();
        String RootPath
        {
            get;
        }
    }
}
