/*
 * Checks each bundle for export readiness and records one IBundleValidation per bundle in a
 * dictionary shared with the caller. For each bundle it validates the concrete components against
 * it through BundleValidationUtilities and sums the component quantities reported. After all
 * bundles, a total of zero adds one more entry, flagged MissingComponents. Execute always returns
 * success, so problems are reported only through the dictionary.
 */
using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using Utilities;

namespace RepositoryController.Commands
{
    internal sealed class ValidateBundlesAreSuitableForSUUExport : ICommand
    {
        private List<Bundle> m_lstBundles;

        // Final Out Values...
        private Dictionary<IBundle, IBundleValidation> m_dicValidationResults;


        /// <summary>
        /// A caller-supplied dictionary is reused, so results are added to what it already holds;
        /// when the caller passes null, a new one is made. Either way the caller's ref ends up
        /// pointing at the dictionary this command fills.
        /// </summary>
        public ValidateBundlesAreSuitableForSUUExport(List<IBundle> lstBundles, ref Dictionary<IBundle, IBundleValidation> dicValidationResults)
        {
            m_lstBundles = lstBundles.ConvertAll(TypeConverter.ArbitraryCast<IBundle, Bundle>());
            if (dicValidationResults == null)
                m_dicValidationResults = new Dictionary<IBundle, IBundleValidation>();
            else
                m_dicValidationResults = dicValidationResults;

            dicValidationResults = m_dicValidationResults;
        }

        #region ICommand Members

        public IStatus Execute()
        {
            int iTotalComponents = 0;

            foreach (Bundle b in m_lstBundles)
            {
                // Copies b.Components into a list so that ConvertAll can produce the concrete
                // components.
                List<IComponent> lstComponents = new List<IComponent>(b.Components);

                List<Component> lstConcreteComponents = lstComponents.ConvertAll<Component>(TypeConverter
                    .ArbitraryCast<IComponent, Component>());

                IBundleValidation bbValidation;

                // Validate this device-os-platform stuff.
                if (lstConcreteComponents.Count == 0)
                {
                    // A bundle without components gets an entry holding only
                    // MissingBundleComponents. Because this entry is stored first, the ContainsKey
                    // check below keeps it and drops the validation computed next, though that
                    // bundle's quantity still counts toward the total.
                    bbValidation = new SUUBundleValidation();
                    bbValidation.ValidationResults.Add(eValidationState.MissingBundleComponents, new List<IComponent>());
                    m_dicValidationResults.Add(b, bbValidation);
                }

                // Every bundle gets a fresh validation, empty ones too, which the utility fills
                // through ref together with the component quantity.
                bbValidation = new SUUBundleValidation();

                int iComponentQuantity = 0;
                BundleValidationUtilities.ValidateComponentsAgainstBundle(lstConcreteComponents, b,
                                                                          ref bbValidation,
                                                                          ref iComponentQuantity);

                // E.g. bundles reporting 0 and 3 give a total of 3 and no extra entry; if every
                // bundle reports 0, or there are no bundles, the MissingComponents entry below is
                // added.
                iTotalComponents += iComponentQuantity;

                if (!m_dicValidationResults.ContainsKey(b))
                {
                    // A bundle with no platforms gets MissingBundlePlatforms on top of whatever
                    // the component validation recorded.
                    if (b.Platforms.Count == 0)
                    {
                        bbValidation.ValidationResults.Add(eValidationState.MissingBundlePlatforms,
                                                          new List<IComponent>());
                    }
                    m_dicValidationResults.Add(b, bbValidation);
                }
            }

            if (iTotalComponents == 0)
            {
                IBundleValidation bbValidationMissingBundles = new SUUBundleValidation();
                bbValidationMissingBundles.ValidationResults.Add(eValidationState.MissingComponents,
                                                                 new List<IComponent>());

                // This new BundleImpl is not one of the input bundles; it only serves as the
                // dictionary key for the overall MissingComponents result.
                Bundle b = new global::RepositoryController.Objects.Repository.BundleImpl();

                m_dicValidationResults.Add(b, bbValidationMissingBundles);
            }

            return new CommandStatus(eStatus.SUCCESS);
        }

        #endregion

        

        private List<Bundle> GetListOfDuplicateBundles()
        {
            List<Bundle> lstDuplicateBundles = new List<Bundle>();

            // Build a mapping between the platforms and their bundles.
            // Then for any platform with more than one bundle directly related, collect those bundles.
            
            
            Dictionary<Platform, List<Bundle>> dicPlatformBundles = new Dictionary<Platform, List<Bundle>>();

            foreach (Bundle b in m_lstBundles)
            {
                foreach (Platform p in b.Platforms)
                {
                    List<Bundle> lstForPlatform = null;
                    if(!dicPlatformBundles.TryGetValue(p, out lstForPlatform))
                    {
                        lstForPlatform = new List<Bundle>();
                        dicPlatformBundles.Add(p, lstForPlatform);
                    }

                    dicPlatformBundles[p].Add(b);
                }
            }

            foreach(KeyValuePair<Platform, List<Bundle>> kvp in dicPlatformBundles)
            {
                if(kvp.Value.Count > 1)
                {
                    lstDuplicateBundles.AddRange(kvp.Value);
                }
            }

            return lstDuplicateBundles;
        }
    }
}
