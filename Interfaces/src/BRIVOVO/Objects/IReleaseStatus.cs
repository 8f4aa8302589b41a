/*
 * A release check can report any number of eStatusFlags; STATUS_CHECK_SUCCESS is one flag in the
 * list, not a separate result.
 */
using System.Collections.Generic;

namespace Interfaces.BRIVOVO.Objects
{
        public enum eStatusFlags
        {
            WEB_DESTINATION_MISSING_FOR_SYSTEM,
            NO_DUP_FILES_FOUND,
            SYSTEM_NOT_SUPPORTED_ON_RELEASE,
            RELEASE_NOT_ON_SDLR_FOR_SYSTEM,
            STATUS_CHECK_SUCCESS
        }

    public interface IReleaseStatus
    {
        List<eStatusFlags> StatusFlags { get; }
    }
}
