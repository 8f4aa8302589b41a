/*
 * Holds one error record from an update action: its severity, the component it concerns, a
 * message, and a sequence number fixed when the record is created.
 */
namespace RMCoreLibrary.Updater.Updater
{
    public class UpdateActionError
    {
        UpdateErrorLevel errorLevel;
        string componentName;
        int sequence;
        string errorMessage;
        /// <summary>
        /// Shared by every instance, so sequence numbers count creations across the process,
        /// starting at 1.
        /// </summary>
        static int currentNum = 1;

        public UpdateActionError()
        {
            sequence = currentNum++;
        }

        public UpdateErrorLevel ErrorLevel
        {
            get { return errorLevel; }
            set { errorLevel = value; }
        }

        public string ComponentName
        {
            get { return componentName; }
            set { componentName = value; }
        }

        public int Sequence
        {
            get { return sequence; }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }
    }
}
