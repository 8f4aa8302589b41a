/*
 * Holds a report's title, body, status icon and status message as settable properties, plus four
 * static image resource paths for success, warning, failure and information alerts.
 */
using Interfaces.Applications.Objects;
using Utilities;
using RollingLog;

namespace RepositoryController.Objects
{
    /// <summary>
    /// Simple object containing a report's information
    /// </summary>
    public class SimpleReport : IReport 
    {
        /// <summary>
        /// Each path uses the /assembly;Component/path form, which names a resource inside a
        /// referenced assembly.
        /// </summary>
        public static string STATUS_ICON_SUCCESS = @"/QuabeDor;Component/Dialog/Images/alertSuccess.png";
        public static string STATUS_ICON_WARNING = @"/QuabeDor;Component/Dialog/Images/alertCaution.png";
        public static string STATUS_ICON_FAILURE = @"/QuabeDor;Component/Dialog/Images/alertFailure.png";
        public static string STATUS_ICON_INFORMATION = @"/QuabeDor;Component/Dialog/Images/alertInformation.png";

        public string Title { get; set;}
        public string Body { get; set; }
        public string StatusIcon { get; set; }
        public string StatusMessage { get; set; }
    }

    
}
