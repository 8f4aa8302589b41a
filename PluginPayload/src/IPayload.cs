/*
 * Contract for checking, locating and updating a payload file from local and remote listings.
 */
using System;
using Interfaces.Applications.Objects;

namespace PluginPayload
{
    public interface IPayload
    {
        IDownloadManager Update();
        Boolean IsValid();
        Boolean IsLatest();
        String GetLatestRemotePayloadFile();
        String GetLatestLocalPayloadFile();
    }
}
