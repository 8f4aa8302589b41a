using System.Net;
using System.Security;
using Microsoft.Win32.TaskScheduler;

namespace LORMETOSchedulerUI.Helpers
{
    /// <summary>
    /// The connection to the Windows Task Scheduler service that holds the automatic search task.
    /// </summary>
    public class TaskScheduler
    {
        /// <summary>
        /// Name under which the automatic search task is registered in the root folder.
        /// </summary>
        public const string TaskName = "Repository Manager Automatic Search";

        private TaskService _service;

        /// <summary>
        /// Connects to the local Task Scheduler service on first use. Throws when the service cannot
        /// be reached.
        /// </summary>
        public bool IsConnected()
        {
            if (_service == null)
            {
                _service = new TaskService();
            }
            return _service.Connected;
        }

        /// <summary>
        /// The registered automatic search task, or null when there is none.
        /// </summary>
        public Task GetTask()
        {
            IsConnected();
            return _service.GetTask(TaskName);
        }

        /// <summary>
        /// A new, empty task definition.
        /// </summary>
        public TaskDefinition NewTask()
        {
            IsConnected();
            return _service.NewTask();
        }

        /// <summary>
        /// Registers the definition under TaskName, replacing any earlier one. With a password the
        /// task runs whether the user is logged on or not; without one, only while the user is
        /// logged on.
        /// </summary>
        public Task Register(TaskDefinition definition, string userName, SecureString password)
        {
            IsConnected();
            string plainPassword = password == null ? null : new NetworkCredential(string.Empty, password).Password;
            return _service.RootFolder.RegisterTaskDefinition(TaskName, definition, TaskCreation.CreateOrUpdate, userName, plainPassword,
                plainPassword == null ? TaskLogonType.InteractiveToken : TaskLogonType.Password);
        }
    }
}
