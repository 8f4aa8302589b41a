/*
 * View model for the wizard's name and description step. It writes entered values into a
 * NameDescriptionDataModel and, through IDataErrorInfo, reports a name that matches an existing
 * repository, so the step is complete only when the model has data and no such conflict exists.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using RepositoryManager.Utilities;
using RMDataModels;
using RMDataServiceLibrary.DataServiceAPI;

namespace RMCoreLibrary.CreationWizard.ViewModels
{
    public class NameDescriptionViewModel : CreationStepViewModel, IDataErrorInfo
    {
        private NameDescriptionDataModel nameDescriptionDataModel;

        private string repoName;
        private string repoDescription;

        public string RepoName
        {
            get { return repoName; }
            set
            {
                // The field keeps the text as typed while the data model gets the trimmed name;
                // IsRequiredComplete is re-raised so the wizard re-checks the step.
                repoName = value;
                nameDescriptionDataModel.Name = repoName.Trim();
                OnPropertyChanged("IsRequiredComplete");
            }
        }

        public string RepoDescription
        {
            get { return repoDescription; }
            set
            {
                repoDescription = value;
                nameDescriptionDataModel.Description = repoDescription;
            }
        }

        public void ViewLoaded()
        {
            // Raised when the view loads so completion is evaluated for values already present.
            OnPropertyChanged("IsRequiredComplete");
        }

        public override object StepModel
        {
            get
            {
                return nameDescriptionDataModel;
            }
            set
            {
                nameDescriptionDataModel = value as NameDescriptionDataModel;
            }
        }

        public override bool IsRequiredComplete
        {
            get { 
                return nameDescriptionDataModel.HasData && string.IsNullOrEmpty(Error); 
            }
        }

        public string Error
        {
            get
            {
                return this["RepoName"];
            }
        }

        public string this[string columnName]
        {
            get
            {
                string result = "";
                if (columnName == "RepoName")
                {
                    // The repository list is fetched once per view model and reused for later
                    // checks; client mode asks only for client repositories.
                    if (existingRepos == null)
                    {
                        if (Utility.RMMode.ToLower() == "client")
                            existingRepos = DataServiceApi.Instance.GetRepositories(RepoCode.Client);
                        else
                            existingRepos = DataServiceApi.Instance.GetRepositories(RepoCode.All);
                    }
                    // The trimmed name is compared case-insensitively, with null treated as empty:
                    // "  Repo1 " conflicts with an existing "repo1".
                    var existingRepo = existingRepos.SingleOrDefault(repo =>
                        string.Compare(repo.Name, string.IsNullOrEmpty(RepoName) ? "" : RepoName.Trim(),
                                       StringComparison.InvariantCultureIgnoreCase) == 0);
                    if (existingRepo != null)
                        result = string.Format("{0} {1}", "A repository with same name already exists.", " Please specify a different name.");
                }
                // Columns other than RepoName always report no error.
                return result;
            }
        }

        System.Collections.Generic.List<RMDataServiceLibrary.DataServiceAPIDataObjects.RepositoryApiData> existingRepos;
    }
}
