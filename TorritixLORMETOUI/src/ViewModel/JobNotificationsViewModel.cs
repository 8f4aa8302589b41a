using System.Collections.Generic;
using System.Linq;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// The jobs still processing, listed when the user closes the application.
    /// </summary>
    public class JobNotificationsViewModel
    {
        public JobNotificationsViewModel(List<JobViewModel> jobs)
        {
            RunningJobs = jobs.Where(job => job.Status == "Processing").ToList();
        }

        public List<JobViewModel> RunningJobs { get; private set; }
    }
}
