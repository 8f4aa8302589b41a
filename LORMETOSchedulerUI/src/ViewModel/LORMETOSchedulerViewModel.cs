using System;
using System.ComponentModel;
using System.IO;
using System.Security;
using System.Xml.Serialization;
using Microsoft.Win32.TaskScheduler;
using LORMETOSchedulerUI.Model;
using RepositoryManager.Utilities;
using RollingLog;

namespace LORMETOSchedulerUI.ViewModel
{
    /// <summary>
    /// The automatic search window's model: the configuration file (search options and actions),
    /// the schedule, and the Windows task that runs the automatic search with that file
    /// (BackgroundService). The search and the LWDP utility read the file through ReadConfigFile.
    /// </summary>
    public class LORMETOSchedulerViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The LWDP utility, which the automatic search runs from its own folder for the packs.
        /// </summary>
        public const string UtilityFileName = "LORMETOLwdpUtility.exe";

        private SearchOptionsViewModel _searchOptionsVM;
        private string _configFilePath;
        private Helpers.TaskScheduler _taskScheduler;
        private bool _isRequiredComplete;
        private bool _modelAvailable;
        private bool _svcTagAvailable;
        private bool _actionsAvailable;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// For the window: starts from the saved configuration file when there is one.
        /// </summary>
        public LORMETOSchedulerViewModel() : this(new ConfigFileModel { SearchFilters = new SearchOptionsModel() })
        {
            if (File.Exists(ConfigFilePath))
            {
                ReadConfigFile(ConfigFileModel, ConfigFilePath);
            }
            ActionsVM = new ActionsViewModel(ConfigFileModel);
            ScheduleVM = new ScheduleViewModel();
            SearchFiltersModel.OnSelectedModelAvailable += SelectedModelAvailable;
            SearchFiltersModel.OnSvcTagAvailable += SvcTagAvailable;
            ActionsVM.OnActionsAvailable += ActionsAvailable;
        }

        /// <summary>
        /// Over a given configuration; builds no views' models, so it needs no WPF at run time.
        /// </summary>
        public LORMETOSchedulerViewModel(ConfigFileModel model)
        {
            ConfigFileModel = model;
        }

        public ConfigFileModel ConfigFileModel { get; set; }

        /// <summary>
        /// Where CreateConfigFile writes and the scheduled task reads the configuration; by default
        /// in the program's data folder.
        /// </summary>
        public string ConfigFilePath
        {
            get { return _configFilePath ?? (_configFilePath = Path.Combine(Utility.GetAppDir(), "AutomaticSearchConfig.xml")); }
            set { _configFilePath = value; }
        }

        /// <summary>
        /// Why the last ReadConfigFile failed.
        /// </summary>
        public string ReadConfigFileErrorMsg { get; private set; }

        public SearchOptionsModel SearchFiltersModel
        {
            get { return ConfigFileModel.SearchFilters; }
        }

        /// <summary>
        /// Built on first use, because it needs WPF (its model list view).
        /// </summary>
        public SearchOptionsViewModel SearchOptionsVM
        {
            get { return _searchOptionsVM ?? (_searchOptionsVM = new SearchOptionsViewModel(SearchFiltersModel)); }
        }

        public ActionsViewModel ActionsVM { get; private set; }

        public ScheduleViewModel ScheduleVM { get; private set; }

        public Helpers.TaskScheduler TaskScheduler
        {
            get { return _taskScheduler ?? (_taskScheduler = new Helpers.TaskScheduler()); }
            set { _taskScheduler = value; }
        }

        /// <summary>
        /// Enables Save: set by the pages' availability events and by the window.
        /// </summary>
        public bool IsRequiredComplete
        {
            get { return _isRequiredComplete; }
            set
            {
                _isRequiredComplete = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IsRequiredComplete"));
                }
            }
        }

        /// <summary>
        /// Reads the configuration file into ConfigFileModel; on failure ConfigFileModel stays
        /// model and ReadConfigFileErrorMsg tells why.
        /// </summary>
        public bool ReadConfigFile(ConfigFileModel model, string path)
        {
            ConfigFileModel = model;
            try
            {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    ConfigFileModel = (ConfigFileModel)new XmlSerializer(typeof(ConfigFileModel)).Deserialize(stream);
                }
                ReadConfigFileErrorMsg = string.Empty;
                return true;
            }
            catch (Exception e)
            {
                ReadConfigFileErrorMsg = e.InnerException != null ? e.Message + " " + e.InnerException.Message : e.Message;
                RollingTrace.TraceError("Reading configuration file " + path + ": " + ReadConfigFileErrorMsg);
                return false;
            }
        }

        /// <summary>
        /// Writes ConfigFileModel to ConfigFilePath.
        /// </summary>
        public void CreateConfigFile()
        {
            using (StreamWriter writer = new StreamWriter(ConfigFilePath, false))
            {
                new XmlSerializer(typeof(ConfigFileModel)).Serialize(writer, ConfigFileModel);
            }
        }

        /// <summary>
        /// True when the automatic search task is registered and enabled; false also when the Task
        /// Scheduler cannot be reached.
        /// </summary>
        public bool isTaskInSystemEnabled()
        {
            try
            {
                Task task = TaskScheduler.GetTask();
                return task != null && task.Enabled;
            }
            catch (Exception e)
            {
                RollingTrace.TraceError("Reading the scheduled task: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Registers the task that runs the automatic search (this assembly's program) with the
        /// configuration file and the LWDP utility's options, each path only when its action is
        /// chosen, starting at the chosen date and time and repeating as chosen. Errors of the Task
        /// Scheduler (access, logon failure) are thrown to the caller.
        /// </summary>
        public bool ScheduleTask(string userName, SecureString password)
        {
            DateTime start = ScheduleVM.DateTime.Date + ScheduleVM.Time.TimeOfDay;
            Trigger trigger;
            if (ScheduleVM.Daily)
            {
                trigger = new DailyTrigger(1);
            }
            else if (ScheduleVM.Weekly)
            {
                int day = ScheduleVM.WeekDayIndex >= 0 ? ScheduleVM.WeekDayIndex : (int)start.DayOfWeek;
                trigger = new WeeklyTrigger((DaysOfTheWeek)(1 << day), 1);
            }
            else if (ScheduleVM.Monthly)
            {
                trigger = new MonthlyTrigger(ScheduleVM.MonthDayIndex >= 0 ? ScheduleVM.MonthDayIndex + 1 : start.Day, MonthsOfTheYear.AllMonths);
            }
            else
            {
                trigger = new TimeTrigger();
            }
            trigger.StartBoundary = start;

            string program = typeof(BackgroundService.AutomaticSearch).Assembly.Location;
            string arguments = string.Format("-c \"{0}\" -l \"{1}\" -s", ConfigFilePath, Utility.GetAppDir());
            if (ConfigFileModel.CreateLocalRepo)
            {
                arguments += string.Format(" -r \"{0}\"", Path.Combine(ConfigFileModel.CreateLocalRepoPath, "catalog.xml"));
            }
            if (ConfigFileModel.CreateLWDP)
            {
                arguments += string.Format(" -w \"{0}\"", ConfigFileModel.CreateLWDPPath);
            }

            TaskDefinition definition = TaskScheduler.NewTask();
            definition.RegistrationInfo.Description = "Repository Manager automatic search: finds the latest updates of the chosen systems and builds the chosen repositories and packs.";
            definition.Triggers.Add(trigger);
            definition.Actions.Add(new ExecAction(program, arguments, Path.GetDirectoryName(program)));
            return TaskScheduler.Register(definition, userName, password) != null;
        }

        /// <summary>
        /// Registers the existing task again, disabled. Errors are logged and give false.
        /// </summary>
        public bool DisableTask(string userName, SecureString password)
        {
            try
            {
                Task task = TaskScheduler.GetTask();
                if (task == null)
                {
                    return false;
                }
                TaskDefinition definition = task.Definition;
                definition.Settings.Enabled = false;
                return TaskScheduler.Register(definition, userName, password) != null;
            }
            catch (Exception e)
            {
                RollingTrace.TraceError("Disabling the scheduled task: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Releases the handlers the window's constructor registered.
        /// </summary>
        public void UnRegisterEvents()
        {
            SearchFiltersModel.OnSelectedModelAvailable -= SelectedModelAvailable;
            SearchFiltersModel.OnSvcTagAvailable -= SvcTagAvailable;
            ActionsVM.OnActionsAvailable -= ActionsAvailable;
        }

        private void SelectedModelAvailable(bool available)
        {
            _modelAvailable = available;
            IsRequiredComplete = (_modelAvailable || _svcTagAvailable) && _actionsAvailable;
        }

        private void SvcTagAvailable(bool available)
        {
            _svcTagAvailable = available;
            IsRequiredComplete = (_modelAvailable || _svcTagAvailable) && _actionsAvailable;
        }

        private void ActionsAvailable(bool available)
        {
            _actionsAvailable = available;
            IsRequiredComplete = (_modelAvailable || _svcTagAvailable) && _actionsAvailable;
        }
    }
}
