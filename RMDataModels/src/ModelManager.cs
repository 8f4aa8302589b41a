using RMDataModels.UpdaterDataModels;

namespace RMDataModels
{
    /// <summary>
    /// Process-wide holder of the wizard model managers. The creation wizard manager lives for one
    /// wizard run; disposing it makes the next run start with new, empty models.
    /// </summary>
    public class ModelManager
    {
        private static readonly ModelManager instance = new ModelManager();

        private CreationWizardModelManager creationWizardModelManager;
        private UpdaterModelManager updaterModelManager;

        private ModelManager() { }

        public static ModelManager Instance
        {
            get { return instance; }
        }

        public CreationWizardModelManager GetCreationWizardModelManager()
        {
            return creationWizardModelManager ?? (creationWizardModelManager = new CreationWizardModelManager());
        }

        public void DisposeCreationWizardModelManager()
        {
            creationWizardModelManager = null;
        }

        public UpdaterModelManager GetUpdateModelManager()
        {
            return updaterModelManager ?? (updaterModelManager = new UpdaterModelManager());
        }
    }
}
