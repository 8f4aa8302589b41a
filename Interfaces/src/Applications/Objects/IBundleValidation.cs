/*
 * Describes the outcome of checking components against a bundle: eValidationState names each kind
 * of problem, and IBundleValidation groups the offending components under those states and reports
 * whether the bundle is valid.
 */
using System.Collections.Generic;

namespace Interfaces.Applications.Objects
{
    public enum eValidationState
    {
        FILE_REPLACEMENT,
        ERROR_INVALID_OS,
        ERROR_INVALID_PLATFORM,
        ERROR_INVALID_TYPE,
        ERROR_INVALID_NUMBER_OF_PLATFORMS,
        ERROR_BUNDLE_HAS_NO_COMPONENTS,
        ERROR_JOB_HAS_NO_COMPONENTS,
        // Other names the parts use for the states above.
        ReplaceComponent = FILE_REPLACEMENT,
        IllegalFileReplacement = FILE_REPLACEMENT,
        MIS_MATCHED_OS = ERROR_INVALID_OS,
        eInvalidOperatingSystem = ERROR_INVALID_OS,
        IncorrectOS = ERROR_INVALID_OS,
        OsNotMatch = ERROR_INVALID_OS,
        OperatingSystemsNotSupported = ERROR_INVALID_OS,
        OSArchitecture = ERROR_INVALID_OS,
        MIS_MATCHED_PLATFORM = ERROR_INVALID_PLATFORM,
        eInvalidPlatform = ERROR_INVALID_PLATFORM,
        IncorrectPlatform = ERROR_INVALID_PLATFORM,
        PlatformNotMatch = ERROR_INVALID_PLATFORM,
        PlatformNotSupported = ERROR_INVALID_PLATFORM,
        Platform = ERROR_INVALID_PLATFORM,
        MIS_MATCHED_WIN_LINUX = ERROR_INVALID_TYPE,
        IncorrectType = ERROR_INVALID_TYPE,
        OSTypeNotMatch = ERROR_INVALID_TYPE,
        TypeDiffernt = ERROR_INVALID_TYPE,
        Type = ERROR_INVALID_TYPE,
        MissingBundlePlatforms = ERROR_INVALID_NUMBER_OF_PLATFORMS,
        IncorrectPlatformCount = ERROR_INVALID_NUMBER_OF_PLATFORMS,
        NoPlatformSpecified = ERROR_INVALID_NUMBER_OF_PLATFORMS,
        PlatformsLimit = ERROR_INVALID_NUMBER_OF_PLATFORMS,
        MissingBundleComponents = ERROR_BUNDLE_HAS_NO_COMPONENTS,
        NoContentFound = ERROR_BUNDLE_HAS_NO_COMPONENTS,
        MissingComponents = ERROR_JOB_HAS_NO_COMPONENTS,
        NoValidComponents = ERROR_JOB_HAS_NO_COMPONENTS,
        // States that only some parts report.
        VERSION,
        DupeVersions = VERSION,
        InvalidParentVersion = VERSION,
        eInvalidLanguage,
        CBAFailure,
        CBASignatureMismatch,
        MinVersionNotFound,
        Success
    }

    public interface IBundleValidation
    {
        Dictionary<eValidationState, List<IComponent>> ValidationResults { get; }
        bool BundleIsValid { get; }
        bool BundleHasDuplicateVersions { get; }
        /// <summary>
        /// Free-text error messages, held apart from the lists keyed by state.
        /// </summary>
        List<string> ComponentErrors { get; }
    }
}
