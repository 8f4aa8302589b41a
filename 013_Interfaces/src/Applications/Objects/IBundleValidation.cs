using System.Collections.Generic;

namespace Interfaces.Applications.Objects
{
    /// <summary>
    /// Keys of IBundleValidation.ValidationResults; FILE_REPLACEMENT is the only state without the
    /// ERROR_ prefix.
    /// </summary>
    public enum eValidationState
    {
        FILE_REPLACEMENT,
        ERROR_INVALID_OS,
        ERROR_INVALID_PLATFORM,
        ERROR_INVALID_TYPE,
        ERROR_INVALID_NUMBER_OF_PLATFORMS,
        ERROR_BUNDLE_HAS_NO_COMPONENTS,
        ERROR_JOB_HAS_NO_COMPONENTS
    }

    /// <summary>
    /// Each validation state maps to the components that triggered it; ComponentErrors holds
    /// free-text messages kept apart from that dictionary.
    /// </summary>
    public interface IBundleValidation
    {
        Dictionary<eValidationState, List<IComponent>> ValidationResults { get; }
        bool BundleIsValid { get; }
        bool BundleHasDuplicateVersions { get; }
        List<string> ComponentErrors { get; }
    }
}
