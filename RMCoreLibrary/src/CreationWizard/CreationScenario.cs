/*
 * Holds an ordered list of wizard steps and a current position, and exposes each step's name,
 * completion flag and display status for a step indicator. Subclasses decide how MoveNext
 * advances, while MoveBack steps back by one. Moving back pops the shared summary model's
 * data-model stack, which AddDataModelList fills by pushing the current step's model. The summary
 * model is fetched once in the constructor from the model manager, the same place the rules read
 * it from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataModels;

namespace RMCoreLibrary.CreationWizard
{
  public abstract class CreationScenario
  {
    protected IList<CreationStep> steps;
    protected int iCurrent;
    protected IList<string> stepNames;
    protected SummaryDataModel summaryDataModel;
    protected bool showBackButton = true;
    protected CreationScenario()
    {
      this.steps = new List<CreationStep>();
      this.Title = "Create Repository";
      this.summaryDataModel = ModelManager.Instance.GetCreationWizardModelManager().GetSummaryDataModel();
    }

    public CreationStep this[int index]
    {
      get { 
        // Returns null instead of throwing when the index is past the end; with 3 steps, index 3
        // fails the test 3 >= 4.
        return this.steps.Count >= index + 1 ? this.steps[index] : null;
      }
    }


    public IList<string> StepNames
    {
      get
      {
        // Built on first read and then cached, so steps added afterwards do not appear in this
        // list.
        return this.stepNames ?? (this.stepNames = (from step in this.steps
                                            select step.StepName).ToList());
      }
    }

    public IList<bool> StepDone
    {
      get
      {
        return (from step in this.steps
                select step.IsDone).ToList();
      }
    }

    public bool ShowBackButton
    {
      get { return showBackButton; }
      set { showBackButton = value; }
    }

    public IList<string> StepStatus
    {
      get { 
        List<string> stepStatus = new List<string>();
        for (int step = 0; step < this.steps.Count; step ++)
        {
          // The current step takes precedence over every other state. NA applies only to steps
          // that are not done, from FormIndex up to but not including SummaryIndex, and only when
          // HasNASteps is set. For example, with current 1, FormIndex 2 and SummaryIndex 4, steps
          // 2 and 3 show NA unless they are done.
          if (step == this.iCurrent)
            stepStatus.Add("InProgress");
          else if(this[step].IsDone)
            stepStatus.Add("Complete");
          else if (HasNASteps && step >= FormIndex && step < SummaryIndex)
            stepStatus.Add("NA");
          else
            stepStatus.Add("Disabled");
        }

        return stepStatus;
      }
    }

    public String Title { get; protected set; } 

    public void Reset()
    {
      this.iCurrent = 0;
    }

    public void AddStep(CreationStep creationStep)
    {
      this.steps.Add(creationStep);
    }

    public CreationStep Current
    {
      get
      {
        return this.steps[this.iCurrent];
      }
    }

    protected void AddDataModelList()
    {
      this.summaryDataModel.DataModelStack.Push(this.steps[this.iCurrent].StepModel);
    }

    protected void RemoveDataModelList()
    {
      if (this.summaryDataModel.DataModelStack.Count > 0)
      {
        this.summaryDataModel.DataModelStack.Pop();
      }
    }

    public virtual bool MoveBack()
    {
      if (this.iCurrent <= 0)
        return false;

      // The pop comes before the decrement so the stack keeps pace with the steps; it is skipped
      // when the stack is empty.
      this.RemoveDataModelList();
      this.iCurrent--;

      return true;
    }

    public abstract bool MoveNext();

    public bool IsStart
    {
      get { return this.iCurrent == 0; }
    }

    public bool IsEnd
    {
      get { return this.iCurrent == this.steps.Count - 1; }
    }

    protected bool HasNASteps { get; set; }

    public virtual int SourceIndex { get; set; }
    public virtual int FormIndex { get; set; }
    public virtual int SummaryIndex { get; set; }
  }
}
