using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace RMCoreLibrary.CreationWizard.ViewModels
{
    /// <summary>
    ///  This is the ViewModel for the CreationWizard.
    /// </summary>
    public class CreationWizardViewModel : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// The current CreationScenario for the CreationWizard.
        /// </summary>
        private CreationScenario creationScenario = null;
        public CreationScenario CreationScenario
        {
            get { return this.creationScenario; }
            set { this.creationScenario = value; }
        }      

        /// <summary>
        /// The current step in the UI. Updates the app on the action.
        /// </summary>
        private CreationStep currentStep = null;
        /// <summary>
        /// Reading this property has side effects. It refreshes the cached step from the scenario,
        /// moves the IsRequiredComplete subscription to it, and raises change notifications for the
        /// navigation bindings. The view reads it after every move to pick up the new step.
        /// </summary>
        public CreationStep CurrentStep
        {
            get
            {
                OnPropertyChanged("PrevIsEnabled");
                OnPropertyChanged("StepStatus");
                OnPropertyChanged("NextButtonText");

                // The handler is removed from the previous step first, so a step visited again is
                // never subscribed twice.
                if (currentStep != null)
                {
                    currentStep.StepViewModel.PropertyChanged -= new PropertyChangedEventHandler(HandleViewModelPropertyChange);
                }
                
                // Requires a scenario with a current step; a null scenario or null Current throws
                // here.
                currentStep = this.creationScenario.Current;
                currentStep.StepViewModel.PropertyChanged += new PropertyChangedEventHandler(HandleViewModelPropertyChange);
                // Raised after the field is updated so the binding reads the new step's
                // IsRequiredComplete.
                OnPropertyChanged("NextIsEnabled");

                return currentStep; 
            }
        }

        #endregion

        #region actions from view

        /// <summary>
        /// Event triggered from loaded window.
        /// </summary>
        public void WindowLoaded() 
        {
            // place holder
        }

        /// <summary>
        /// This is the event trigger from the UserControl sub pages
        /// </summary>
        public void HandleViewModelPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            // Only completion of required input changes whether Next is enabled.
            if (e.PropertyName == "IsRequiredComplete")
            {
                OnPropertyChanged("NextIsEnabled");
            }
        }


        /// <summary>
        /// Triggered action from UI. 
        /// Advances to the next step if there is one.
        /// </summary>
        public bool NextStep
        {
            // Reading this runs the step's rule and may advance the scenario. It does not refresh
            // the cached step, so callers read CurrentStep afterwards.
            get
            {
                // A step without a rule counts as done.
                currentStep.IsDone = true;
                if (currentStep.CreationRule != null)
                {
                    currentStep.IsDone = currentStep.CreationRule.Execute();
                }

                // A failed rule leaves the scenario where it is and returns false with IsLastStep
                // unchanged.
                if (currentStep.IsDone)
                {
                    // MoveNext returning false means there was no further step, which marks the
                    // wizard as finished.
                    this.IsLastStep = !this.creationScenario.MoveNext();
                }

                // True only when the scenario moved to another step. False means either the rule
                // failed or the last step completed.
                return (this.currentStep.IsDone && !this.IsLastStep);
            }
        }

        /// <summary>
        /// This boolean is used to let the UI know that it is executing the final step.            
        /// </summary>
        public bool IsLastStep
        {
            get;
            private set; 
        }

        /// <summary>
        /// If this is not the start, we are enabled to move back.
        /// </summary>
        public bool PrevIsEnabled
        {
            get { return !this.creationScenario.IsStart; }
        }

        /// <summary>
        /// If there is a current step, and it has met it's required step qualifications, Next is Enabled
        /// </summary>
        public bool NextIsEnabled
        {
            // False until CurrentStep has been read once.
            get { return (this.currentStep != null) && (this.currentStep.StepViewModel.IsRequiredComplete); }
        }

        /// <summary>
        /// The back button is shown only if the scenario allows it.
        /// </summary>
        public Visibility ShowBackButton
        {
            get
            {
                if (this.creationScenario.ShowBackButton == false)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;

                }
            }

        }
       
        /// <summary>
        /// Handle moving back in the step stack.
        /// Sets the current step as NOT done, so the step logic will run again.
        /// </summary>
        public bool PrevStep
        {
            get 
            {
                // Marks the step left behind as not done before the scenario moves back.
                currentStep.IsDone = false;
                return this.creationScenario.MoveBack();
            }
        }

        #endregion

        #region INotifyPropertyChanged
        /// <summary>
        /// property changed event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // Copied to a local so an unsubscribe between the null check and the call cannot leave
            // a null delegate.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion 

        public string NextButtonText
        {
            get
            {
                if (this.CreationScenario.IsEnd == false)
                {
                    return "Next >";
                }
                else
                {
                    return "Finish";
                }
            }
        }



    #region Progress Queue properties

        /// <summary>
        /// the list of step names
        /// </summary>
        public IList<string> StepNames
        {
            get { return this.creationScenario.StepNames; }
        }


        /// <summary>
        /// the list of completion levels
        /// </summary>
        public IList<bool> StepDone
        {
            get { return this.creationScenario.StepDone; }
        }

        /// <summary>
        /// a list of status strings for the progress queue
        /// </summary>
        public IList<string> StepStatus
        {
            get { return this.creationScenario.StepStatus; }
        }


	    /// <summary>
	    /// There are nine fixed step buttons in the view, and button N shows only when there are at
	    /// least N step names. Hidden rather than Collapsed keeps the layout spacing. Steps beyond
	    /// nine have no button.
	    /// </summary>
	    public Visibility StepVisibility1
	    {
		    get
		    { 
			   if (this.StepNames.Count < 1) 
                { return Visibility.Hidden; } 
               else 
                { return Visibility.Visible; }
             }
	    }

        public Visibility StepVisibility2
        {
            get
            {
                if (this.StepNames.Count < 2)
                { return Visibility.Hidden; }
                else
                { return Visibility.Visible; }
            }
        }

        public Visibility StepVisibility3
        {
            get
            {
                if (this.StepNames.Count < 3)
                { return Visibility.Hidden; }
                else
                { return Visibility.Visible; }
            }
        }

        public Visibility StepVisibility4
        {
            get
            {
                if (this.StepNames.Count < 4)
                { return Visibility.Hidden; }
                else
                { return Visibility.Visible; }
            }
        }

        public Visibility StepVisibility5
        {
            get
            {
                if (this.StepNames.Count < 5)
                { return Visibility.Hidden; }
                else
                { return Visibility.Visible; }
            }
        }

        public Visibility StepVisibility6
        {
            get
            {
                if (this.StepNames.Count < 6)
                { return Visibility.Hidden; }
                else
                { return Visibility.Visible; }
            }
        }

        public Visibility StepVisibility7
        {
            get
            {
                if (this.StepNames.Count < 7)
                { return Visibility.Hidden; }
                else
                { return Visibility.Visible; }
            }
        }

        public Visibility StepVisibility8
        {
            get
            {
                if (this.StepNames.Count < 8)
                { return Visibility.Hidden; }
                else
                { return Visibility.Visible; }
            }
        }

        public Visibility StepVisibility9
        {
            get
            {
                if (this.StepNames.Count < 9)
                { return Visibility.Hidden; }
                else
                { return Visibility.Visible; }
            }
        }


        #endregion
    }
}
