/*
 * Narrows bundle validity: a bundle is invalid when a CBA failure, a CBA signature mismatch or
 * duplicate versions appear among the validation results, and otherwise the base class decides.
 */
using Interfaces.Applications.Objects;

namespace RepositoryController.Objects
{
    internal class SUUBundleValidation : BundleValidation
    {
        public override bool BundleIsValid
        {
            get
            {
                // Only the presence of each key matters, and its stored value is not read.
                if (ValidationResults.ContainsKey(eValidationState.CBAFailure))
                {
                    return false;
                }
                if (ValidationResults.ContainsKey(eValidationState.CBASignatureMismatch))
                {
                    return false;
                }
                if (ValidationResults.ContainsKey(eValidationState.DupeVersions))
                {
                    return false;
                }
                    return base.BundleIsValid;
            }
        }
    }
}
