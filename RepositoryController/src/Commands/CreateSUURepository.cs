using System.Collections.Generic;

namespace RepositoryController.Commands
{
    internal class CreateSUURepository : Interfaces.Applications.ICommand 
    {
        private readonly List<Objects.Bundle> m_lstBundles;
        private readonly Objects.Repository m_OutputRepository;
        private readonly Dictionary<string, Objects.Bundle> m_dicOSToPlatformToBundleMap;
        private Dictionary<Interfaces.Applications.Objects.IBundle, Interfaces.Applications.Objects.IBundleValidation> m_dicValidationResults;

        /// <summary>
        /// Both ref parameters are replaced with new objects that this command fills during
        /// Execute.
        /// </summary>
        public CreateSUURepository(List<Interfaces.Applications.Objects.IBundle> lstBundles, ref Interfaces.Applications.Objects.IRepository outputRepository, ref Dictionary<Interfaces.Applications.Objects.IBundle, Interfaces.Applications.Objects.IBundleValidation> dicValidationReports ) 
        {
            // Initialize our final and temporary repositories - and clear the temporary repository
            m_OutputRepository = new Objects.Repository();
            outputRepository = m_OutputRepository;
            System.Data.DataSet repDataSet = RepositoryControllerUtilities.CreateNewEmptyRepositoryDataSet("SUU Repo created on " + System.DateTime.Now.ToLongDateString() + " at " + System.DateTime.Now.ToLongTimeString());
            if (repDataSet != null)            
            {
                m_OutputRepository.SetData(repDataSet);
            }
            
            // Create working bundle list
            m_lstBundles = (lstBundles.ConvertAll(Utilities.TypeConverter.ArbitraryCast<Interfaces.Applications.Objects.IBundle, Objects.Bundle>()));

            // Initialize our validation result
            m_dicValidationResults = new Dictionary<Interfaces.Applications.Objects.IBundle, Interfaces.Applications.Objects.IBundleValidation>();
            dicValidationReports = m_dicValidationResults;

            // Initialize our temporary repository and clear the temporary repository
            Objects.Repository TemporaryRepository = new Objects.Repository();

            System.Data.DataSet tempDataSet = RepositoryControllerUtilities.CreateNewEmptyRepositoryDataSet("Temp Repo");
            if ( tempDataSet != null )
            {
                TemporaryRepository.SetData(tempDataSet);
            }

            // Create our lookup table for the OS and platform pairs (to be used when generating the new repository)
            m_dicOSToPlatformToBundleMap = new Dictionary<string, Objects.Bundle>();
        }

        public Interfaces.Applications.Objects.IStatus Execute()
        {
            // Validate that the bundles are fit for export to SUU Repository
            List<Interfaces.Applications.Objects.IBundle> lstAbstractBundles = m_lstBundles.ConvertAll(Utilities.TypeConverter.ArbitraryCast<Objects.Bundle, Interfaces.Applications.Objects.IBundle>());
            Interfaces.Applications.ICommand validateBundlesCmd = new ValidateBundlesAreSuitableForSUUExport(lstAbstractBundles, ref m_dicValidationResults);
            // The validation results come through the shared dictionary that is also handed back
            // to the caller.
            CommandUtilities.RunCommand(validateBundlesCmd, "", "");

            // Confirm all the bundles have at least one associated platform.
            foreach (Interfaces.Applications.Objects.IBundleValidation currentResult in m_dicValidationResults.Values)
            {
                // One invalid bundle fails the whole export before the output repository is
                // touched.
                if (currentResult.BundleIsValid == false)
                {
                    return new Objects.CommandStatus(Interfaces.Applications.Objects.eStatus.ERROR, "Some bundles do not have associated platforms");
                }
            }

            // -Stage 1-
            // For Every Bundle, For Every Platform Tag, we create a new bundle in the temporary repository...
            foreach (Objects.Bundle currentBundle in m_lstBundles)
            {
                // A bundle with several platforms copies its components into one output bundle per
                // platform.
                foreach (Objects.Platform currentPlatform in currentBundle.Platforms)
                {
                    // Determine the new bundle to which we will export, creating one if needed
                    string strCurrentOSType = currentBundle.OSType;
                    Objects.Bundle exportedBundle = GetSUUBundleMatchingCriteria(strCurrentOSType, currentPlatform);

                    // Copy the components from the Bundle to our new bundle
                    ExportComponentsToBundle (ref exportedBundle, currentBundle.Components);
                }
            }

            // Next we need to verify that the selected components in each bundle
            // Are the most recent ones available.
            foreach (Interfaces.Applications.Objects.IBundle currentBundle in m_OutputRepository.Bundles)
            {
                // The output repository only holds concrete bundles, since this command creates
                // them all.
                Objects.Bundle currentConverted = (Objects.Bundle)currentBundle;
                List<Interfaces.Applications.Objects.IComponent> lstAbstractBundleComponents = new List<Interfaces.Applications.Objects.IComponent>(currentConverted.Components);
                List<Objects.Component> lstConvertedComponents = lstAbstractBundleComponents.ConvertAll(Utilities.TypeConverter.ArbitraryCast<Interfaces.Applications.Objects.IComponent, Objects.Component>());

                List<Interfaces.Applications.Objects.IComponent> lstUpdatedComponents = null;
                BundleValidationUtilities.SelectLatestComponentVersions(lstConvertedComponents, ref lstUpdatedComponents);

                // If we have gotten updated versions of our components, then we need to remove the ones in the original
                // list and prepare to add the new ources
                if (lstUpdatedComponents != null)
                {
                    // Iterates a copy of the component list so removal does not change the
                    // collection being walked.
                    foreach (Interfaces.Applications.Objects.IComponent curComponent in lstAbstractBundleComponents)
                    {
                        // Components not chosen as latest are dropped, leaving one version per
                        // component.
                        if (lstUpdatedComponents.Contains(curComponent) == false)
                        {
                            currentConverted.RemoveComponent(curComponent);
                        }
                    }
                }
            }

            m_OutputRepository.Description = "This is a SUU catalog generated by Torritix Repository Manager.  Editing this repository directly is discouraged. \n If you wish to edit this repository be sure to export its contents using the export SUU option rather than by using the save button to ensure SUU compatibility after your changes have been made.";
            return new Objects.CommandStatus(Interfaces.Applications.Objects.eStatus.OK);
        }

        // Returns the SUU bundle that we should be exporting to, creating the appropriate bundle if needed
        private Objects.Bundle GetSUUBundleMatchingCriteria(string strOSType, Objects.Platform currentPlatform)
        {
            Objects.Bundle bundle = null;

            // Check our lookup table for the appropriate os to platform pair
            string lookupKey = strOSType + "_" + currentPlatform.ModelName;
            if (m_dicOSToPlatformToBundleMap.TryGetValue(lookupKey, out bundle) == false)
            {
                // The bundle does not exist - create a new one
                m_OutputRepository.CreateNewBundle(strOSType, ref bundle);
                bundle.Name = "Repository Manager generated SUU Bundle : " + currentPlatform.BrandName + " " + currentPlatform.ModelName + " (" + strOSType + ")";
                bundle.Description = "Repository Manager generated SUU Bundle.  If editing an SUU catalog, please use the SUU export to save your changes to ensure SUU compatibility.";
                bundle.Version = "2.0";
                bundle.AddPlatform(currentPlatform);

                m_dicOSToPlatformToBundleMap.Add(lookupKey, bundle);
            }

            // Return the new bundle
            return bundle;
        }

        private void ExportComponentsToBundle(ref Objects.Bundle exportedSUUBundle, System.Collections.Generic.ICollection<Interfaces.Applications.Objects.IComponent> colComponents)
        {
            foreach (Interfaces.Applications.Objects.IComponent currentAbstract in colComponents)
            {
                Objects.Component bundleComponent = (Objects.Component)currentAbstract;
                exportedSUUBundle.Repository.ImportComponent(bundleComponent);
                // Looked up again after import so the bundle holds the repository's own component
                // instance.
                bundleComponent = exportedSUUBundle.Repository.FindComponentByFilename(bundleComponent.FileName);
                // Now we actually add the component to our output bundle
                exportedSUUBundle.AddComponent(bundleComponent);
            }
        }
    }
}
