/*
 * Holds the parts of one creation-wizard step in settable properties: the WPF view, its view
 * model, a display name, an untyped model object, a done flag and an IRmCoreRule. No property
 * validates its value or raises change notifications, so callers set and read them directly.
 */
using System.Windows.Controls;
using RMCoreLibrary.CreationWizard.ViewModels;
using RMCoreLibrary.RMCore;

namespace RMCoreLibrary.CreationWizard
{
    public class CreationStep
    {
        private UserControl stepView;
        private CreationStepViewModel stepViewModel;
        private string stepName;
        private object stepModel;
        private bool isDone;
        private IRmCoreRule creationRule;

        public IRmCoreRule CreationRule
        {
            get { return creationRule; }
            set
            {
                creationRule = value;
            }
        }

        /// <summary>
        /// StepView, StepViewModel and StepName are virtual so derived steps can override them;
        /// StepModel, IsDone and CreationRule are not.
        /// </summary>
        public virtual UserControl StepView
        {
            get
            {
                return stepView;
            }
            set
            {
                stepView = value;
            }
        }

        public virtual CreationStepViewModel StepViewModel
        {
            get
            {
                return stepViewModel;
            }
            set
            {
                stepViewModel = value;
            }
        }

        public virtual string StepName
        {
            get
            {
                return stepName;
            }
            set
            {
                stepName = value;
            }
        }

        /// <summary>
        /// Typed as object; consumers cast it to the data model they expect.
        /// </summary>
        public object StepModel
        {
            get
            {
                return stepModel;
            }
            set
            {
                stepModel = value;
            }
        }

        public bool IsDone
        {
            get{
                return isDone;
            }
            set
            {
                isDone = value;
            }
        }
    }
}
