using System.Collections.Generic;
using System.Linq;
using Interfaces.Applications.Objects;

namespace RepositoryController.Objects
{
    /// <summary>
    /// Result of validating components against a bundle: the components found under each state.
    /// Superseded versions and file replacements are reported but do not make the bundle invalid.
    /// </summary>
    public class BundleValidation : IBundleValidation
    {
        private readonly Dictionary<eValidationState, List<IComponent>> m_dicValidationResults = new Dictionary<eValidationState, List<IComponent>>();
        private readonly List<string> m_lstComponentErrors = new List<string>();

        public Dictionary<eValidationState, List<IComponent>> ValidationResults
        {
            get { return m_dicValidationResults; }
        }

        public virtual bool BundleIsValid
        {
            get
            {
                return m_dicValidationResults.Keys.All(state => state == eValidationState.VERSION || state == eValidationState.FILE_REPLACEMENT);
            }
        }

        public bool BundleHasDuplicateVersions
        {
            get { return m_dicValidationResults.ContainsKey(eValidationState.VERSION); }
        }

        /// <summary>
        /// Version errors as "OLDFILE,NEWFILE".
        /// </summary>
        public List<string> ComponentErrors
        {
            get { return m_lstComponentErrors; }
        }
    }
}
