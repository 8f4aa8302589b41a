/*
 * Each getter uses the null-coalescing operator: the first call builds the model, stores it in its
 * field and returns it, and every later call returns that same object. No field is ever cleared,
 * so for fresh models the whole manager has to be replaced. Steps and rules therefore share state
 * only as long as they get their models from the same manager instance.
 */
namespace RMDataModels
{
    /// <summary>
    /// Creates each creation wizard data model on first request and hands back the same instance
    /// for the rest of the wizard run, so every step and rule sees the same state.
    /// </summary>
    public class CreationWizardModelManager
    {
        /// <summary>
        /// Each field stays null until its getter first runs, and after that it always holds the
        /// same instance.
        /// </summary>
        private NameDescriptionDataModel nameDescriptionDataModel;
        private SourceRepositoryDataModel sourceRepositoryDataModel;
        private GenericInventoryDataModel genericInventoryDataModel;
        private OMEInvDataModel omeInvDataModel;
        private VCenterInventoryDataModel vCenterInventoryDataModel;
        private BrandingDataModel brandingDataModel;
        private OsSelectDataModel osSelectDataModel;
        private FormFactorDataModel formFactorDataModel;
        private LineofBusinessDataModel lineofBusinessDataModel;
        private SystemDataModel systemDataModel;
        private BundleDataModel bundleDataModel;
        private AddnComponentDataModel addnComponentDataModel;
        private SummaryDataModel summaryDataModel;

        /// <summary>
        /// Internal, so only code in this assembly can create a manager; the process-wide holder
        /// builds one on first request and drops it when told to.
        /// </summary>
        internal CreationWizardModelManager() { }

        public NameDescriptionDataModel GetNameDescriptionDataModel()
        {
            // The assignment inside the parentheses both stores and returns the new object, so the
            // first caller gets the same instance that later callers will get.
            return nameDescriptionDataModel ?? (nameDescriptionDataModel = new NameDescriptionDataModel());
        }

        public SourceRepositoryDataModel GetSourceRepositoryDataModel()
        {
            return sourceRepositoryDataModel ?? (sourceRepositoryDataModel = new SourceRepositoryDataModel());
        }

        public GenericInventoryDataModel GetGenericInventoryDataModel()
        {
            return genericInventoryDataModel ?? (genericInventoryDataModel = new GenericInventoryDataModel());
        }

        public OMEInvDataModel GetOMEInvDataModel()
        {
            return omeInvDataModel ?? (omeInvDataModel = new OMEInvDataModel());
        }

        public VCenterInventoryDataModel GetVCenterInventoryDataModel()
        {
            return vCenterInventoryDataModel ?? (vCenterInventoryDataModel = new VCenterInventoryDataModel());
        }

        public BrandingDataModel GetBrandingDataModel()
        {
            return brandingDataModel ?? (brandingDataModel = new BrandingDataModel());
        }

        public OsSelectDataModel GetOsSelectDataModel()
        {
            return osSelectDataModel ?? (osSelectDataModel = new OsSelectDataModel());
        }

        public FormFactorDataModel GetFormFactorDataModel()
        {
            return formFactorDataModel ?? (formFactorDataModel = new FormFactorDataModel());
        }

        public LineofBusinessDataModel GetLineofBusinessDataModel()
        {
            return lineofBusinessDataModel ?? (lineofBusinessDataModel = new LineofBusinessDataModel());
        }

        public SystemDataModel GetSystemDataModel()
        {
            // The same instance matters here: flags such as ReloadModels set by earlier steps are
            // read later through this object.
            return systemDataModel ?? (systemDataModel = new SystemDataModel());
        }

        public BundleDataModel GetBundleDataModel()
        {
            return bundleDataModel ?? (bundleDataModel = new BundleDataModel());
        }

        public AddnComponentDataModel GetAddnComponentDataModel()
        {
            return addnComponentDataModel ?? (addnComponentDataModel = new AddnComponentDataModel());
        }

        public SummaryDataModel GetSummaryDataModel()
        {
            // Its stack holds the step models handed out by this manager, so the summary reads the
            // very objects the steps filled in.
            return summaryDataModel ?? (summaryDataModel = new SummaryDataModel());
        }
    }
}
