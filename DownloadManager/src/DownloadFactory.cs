/*
 * Maps a Protocol value to the matching DownloadBase subclass, passing on the security object; it
 * returns null for any protocol it does not handle.
 */
using ObteRel;

namespace DownloadManager
{
	class DownloadFactory
    {
		public static DownloadBase Create(Protocol protocol, ISecurity iSecurity)
        {			
			switch (protocol) {
				case Protocol.FTP:					
					return new FtpCopy(iSecurity);
				case Protocol.HTTP:
					return new HttpCopy(iSecurity);
				case Protocol.UNC_FILE:
					return new FileCopy(iSecurity);
				default:
					// A null result is reported by Downloader.Download as a Failure with an
					// unknown-protocol message.
					return null;
			}
		}
	}
}
