/*
 * Copies a set of components into a set of bundles on a worker thread and reports the outcome.
 * Execute starts the thread and returns at once. The thread hands the components, the bundles and
 * the shared validation list to BundleOperations.AddComponentsToBundles, passing this object as
 * the reporter that exposes progress and the cancel flag. Cancel and the worker both write the
 * status and message fields. GetReport turns them, with any validation results, into a success,
 * warning or failure report that is built once and then cached.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using RepositoryController.Commands;
using RepositoryController.Objects;
using RepositoryManager.Utilities.Filters;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;
using RepositoryManager.Utilities;

namespace RepositoryAPI.Commands
{
    /// <summary>
    /// Implements both the command side (Execute, Cancel, Undo) and the reporter side, so the same
    /// object is handed to BundleOperations as its progress and cancel source.
    /// </summary>
    public class AdvancedCompToBundle : IAdvancedCommand, IAdvancedCommandReporter
    {
        private readonly List<IComponent> components;
        private readonly List<IBundle> bundles;
        /// <summary>
        /// Maps each bundle ID to the components that bundle does not already contain, as judged by
        /// ComponentComparer, and is filled at the start of ExecuteThread; Dictionary.Add throws if
        /// two bundles share an ID.
        /// </summary>
        private Dictionary<string, List<IComponent>> indexComponents;
        /// <summary>
        /// Passed by ref to AddComponentsToBundles, and whatever it holds afterwards decides the
        /// report: a non-empty list after a successful run gives a warning.
        /// </summary>
        private List<IBundleValidation> bundleValidations;

        /// <summary>
        /// Started by Execute; a .NET Thread cannot be restarted, so calling Execute a second time
        /// throws ThreadStateException.
        /// </summary>
        private readonly Thread exportThread;
        private bool cancel;
        /// <summary>
        /// Starts with Total = 1; the bundle operation can replace it through CurrentProgress, and
        /// its Message becomes the failure text when nothing else set one.
        /// </summary>
        private IProgress currentProgress;
        private string message;
        private IStatus status;
        /// <summary>
        /// Cache for GetReport: once built, later status changes are not reflected in it.
        /// </summary>
        private SimpleReport mainreport;
        public AdvancedCompToBundle(List<IComponent> lstComponents, List<IBundle> lstBundles)
        {
            // Status stays Success unless Cancel or a failed add changes it.
            this.status = new CommandStatus(eStatus.Success);
            components = lstComponents;
            bundles = lstBundles;
            this.currentProgress = new Progress { Total = 1 };
            bundleValidations = new List<IBundleValidation>();
            indexComponents = new Dictionary<string, List<IComponent>>();

            exportThread = new Thread(ExecuteThread);
        }

        /// <summary>
        /// Exposes the list the worker passes by ref; assigning a new list before Execute changes
        /// what AddComponentsToBundles receives.
        /// </summary>
        public List<IBundleValidation> BundleValidations
        {
            get { return bundleValidations; }
            set { this.bundleValidations = value; }
        }

        #region ICommand
        /// <summary>
        /// Returns Success as soon as the thread starts; the real outcome is only visible later
        /// through GetReport.
        /// </summary>
        public IStatus Execute()
        {
            exportThread.Start();
            return new CommandStatus(eStatus.Success, "Copy to repository started.");
        }

        private void ExecuteThread()
        {
            foreach (IBundle bundle in bundles)
            {
                // The cast throws InvalidCastException for any IBundle that is not a Bundle.
                Bundle tempBundle = (Bundle)bundle;
                // Except compares with ComponentComparer and also drops duplicates, e.g.
                // components [a, b, c] against a bundle holding [b] gives [a, c].
                List<IComponent> filterComponents = components.Except(tempBundle.Components, new ComponentComparer()).ToList();
                indexComponents.Add(bundle.ID, filterComponents);
            }

            // The full component list is passed here, not the per-bundle filtered lists; this
            // object is given as the reporter.
            bool added = BundleOperations.AddComponentsToBundles(components, bundles, ref bundleValidations, this);
            if (!added)
            {
                // message holds whatever was last copied from the progress by GetProgress, or the
                // text set by Cancel, or else the current progress text.
                if (message == null)
                {
                    message = currentProgress.Message ?? string.Empty;
                }
                // If Cancel ran first, message already holds the cancel text, so the failure keeps
                // it.
                status = new CommandStatus(eStatus.Failure, message);
            }
        }

        public IStatus AlternateAction()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets status to Failure at once, before the worker stops; a successful finish afterwards
        /// does not reset it, so the report still shows a failure.
        /// </summary>
        public IStatus Cancel()
        {
            cancel = true;
            message = "Copy components to bundles has been canceled.";
            status = new CommandStatus(eStatus.Failure, message);
            return status;
        }

        public IStatus Undo()
        {
            return new CommandStatus(eStatus.Success);
        }
        #endregion

        #region IAdvancedCommandReporter
        /// <summary>
        /// Each poll copies the progress text into message, which overwrites an earlier cancel text
        /// and becomes the failure text shown by GetReport.
        /// </summary>
        public IProgress GetProgress()
        {
            this.message = this.currentProgress.Message;
            return currentProgress;
        }

        /// <summary>
        /// Built once and cached, so calling it before the worker ends fixes a report that reflects
        /// the state at that moment.
        /// </summary>
        public IReport GetReport()
        {
            if (this.mainreport != null)
            {
                return this.mainreport;
            }
            var myreport = new SimpleReport();
            myreport.Title = "Copy Components";
            if (status.Status != eStatus.Success)
            {
                // A failure whose message names TorritixRec is presented as a user cancel that
                // protects a recommended bundle.
                if (message.Contains("TorritixRec"))
                {
                    myreport.StatusMessage = "Copy canceled by user";
                    myreport.Body = "Copying component operation was canceled by the user because it would modify a Torritix recommended bundle.";
                }
                else
                {
                    myreport.StatusMessage = message;
                }
                myreport.StatusIcon = SimpleReport.STATUS_ICON_FAILURE;
            }
            else if (bundleValidations.Count > 0)
            {
                myreport.StatusIcon = SimpleReport.STATUS_ICON_WARNING;
                myreport.StatusMessage = "Copying Components did not copy all components.";
                var issues = BundleValidationResultsString(bundleValidations);
                // The copied list is derived from the text of the issues rather than from the
                // validation objects; see GetSuccessfulComponents.
                myreport.Body = "The following components were copied:\n" + GetSuccessfulComponents(issues);
                myreport.Body += "\nThe following components were not copied:\n" + issues;
            }
            else
            {
                // For example, 3 components and bundles named A and B give "3 components were
                // copied into\n2 bundles.\nA\nB\n".
                myreport.Body = string.Format("{0} components were copied into\n{1} bundles.\n{2}", components.Count, bundles.Count, bundles.Aggregate("", (current, bundle) => current + (bundle.Name + "\n")));
                myreport.StatusIcon = SimpleReport.STATUS_ICON_SUCCESS;
                myreport.StatusMessage = "Copying Components succeeded.";
            }
            this.mainreport = myreport;
            return myreport;
        }
        /// <summary>
        /// Merges the component lists of every validation by state, so a state reported for several
        /// bundles appears once with all its components.
        /// </summary>
        private static string BundleValidationResultsString(List<IBundleValidation> bundleValidationsParam)
        {
            Dictionary<eValidationState, List<IComponent>> newDic = new Dictionary<eValidationState, List<IComponent>>();

            foreach (var bundleValidation in bundleValidationsParam)
            {
                foreach (eValidationState state in bundleValidation.ValidationResults.Keys)
                {
                    if (!newDic.ContainsKey(state))
                    {
                        newDic.Add(state, bundleValidation.ValidationResults[state]);
                    }
                    else
                    {
                        newDic[state].AddRange(bundleValidation.ValidationResults[state]);
                    }
                }
            }

            return ValidationResultsString(newDic);
        }

        /// <summary>
        /// Writes a heading and then one file name per line for each of five states, in a fixed
        /// order; components under any other state produce no text, and Cast&lt;Component&gt;
        /// throws for entries that are not Component.
        /// </summary>
        private static string ValidationResultsString(Dictionary<eValidationState, List<IComponent>> validResults)
        {
            string strFailedComponents = "";

            if (validResults.ContainsKey(eValidationState.ReplaceComponent))
            {
                strFailedComponents += "These components are replacing existing components:\n";
                strFailedComponents = validResults[eValidationState.ReplaceComponent].Cast<Component>().Aggregate(strFailedComponents, (current, component) => current + (component.FileName + "\n"));
            }

            if (validResults.ContainsKey(eValidationState.IncorrectOS))
            {
                strFailedComponents += "These components have the incorrect OS:\n";
                strFailedComponents = validResults[eValidationState.IncorrectOS].Cast<Component>().Aggregate(strFailedComponents, (current, component) => current + (component.FileName + "\n"));
            }

            if (validResults.ContainsKey(eValidationState.IncorrectPlatform))
            {
                strFailedComponents += "These components have the incorrect platform:\n";
                strFailedComponents = validResults[eValidationState.IncorrectPlatform].Cast<Component>().Aggregate(strFailedComponents, (current, component) => current + (component.FileName + "\n"));
            }

            if (validResults.ContainsKey(eValidationState.IncorrectType))
            {
                strFailedComponents += "These components have the incorrect type:\n";
                strFailedComponents = validResults[eValidationState.IncorrectType].Cast<Component>().Aggregate(strFailedComponents, (current, component) => current + (component.FileName + "\n"));
            }

            if (validResults.ContainsKey(eValidationState.IncorrectPlatformCount))
            {
                strFailedComponents += "These components have the incorrect number of platforms:\n";
                strFailedComponents = validResults[eValidationState.IncorrectPlatformCount].Cast<Component>().Aggregate(strFailedComponents, (current, component) => current + (component.FileName + "\n"));
            }

            return strFailedComponents;
        }

        /// <summary>
        /// A component counts as copied when its FileName occurs nowhere in the failure text. This
        /// is a substring match, so a name contained in a longer failed name or in a heading also
        /// counts as not copied. Returns empty when there are no failures.
        /// </summary>
        private string GetSuccessfulComponents(string strFailedComponents)
        {
            if (string.IsNullOrEmpty(strFailedComponents))
            {
                return string.Empty;
            }

            string strSuccessfulComponents = string.Empty;

            foreach (var component in components)
            {
                if (!strFailedComponents.Contains(component.FileName))
                {
                    strSuccessfulComponents += component.FileName + "\n";
                }
            }

            return strSuccessfulComponents;
        }

        /// <summary>
        /// Read through the reporter interface; true only after Cancel.
        /// </summary>
        public bool ShouldCancel()
        {
            return cancel;
        }

        /// <summary>
        /// The bundle operation can swap in its own progress object here, and GetProgress then
        /// returns that object.
        /// </summary>
        public IProgress CurrentProgress
        {
            get { return currentProgress; }
            set { currentProgress = value; }
        }

        public int ProgressRate
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public int StepMax
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool ShouldAltAction()
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
