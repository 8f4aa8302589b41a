/*
 * Adds one source component to every bundle in the destination bundle list as an update step, and
 * turns any failure into entries on the shared Errors list. Missing input is reported as an Error
 * and ends the step, while an empty bundle list counts as success with nothing to do. When the
 * bundle operation fails, each validation that carries results contributes at most one Warning,
 * chosen by its first result key. An empty or null validation list is reported as a user
 * cancellation. Any failed add returns false, and ComponentUpdater.RunActions then stops once a
 * Warning or Error is on the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;

namespace RMCoreLibrary.Updater.Updater
{
    internal class AddComponentBundleAction: IUpdateAction
    {
        #region IUpdateAction Members

        public bool RunAction(ComponentUpdaterParams componentUpdaterParams)
        {
            // Without a source component there is no file name to report, so the error is filed
            // under "Unknown".
            if (componentUpdaterParams.SourceComponent == null)
            {
                var updateError = new UpdateActionError
                {
                    ComponentName = "Unknown",
                    ErrorLevel = UpdateErrorLevel.Error,
                    ErrorMessage = "The component for this step is unknown"
                };
                componentUpdaterParams.Errors.Add(updateError);
                return false;
            }

            // UpdaterFactory.GetDestBundles passes its list through unchecked, so a lookup that
            // sets no list arrives here as null and is treated as an error, unlike an empty list.
            if (componentUpdaterParams.DestBundles == null)
            {
                var updateError = new UpdateActionError
                {
                    ComponentName = componentUpdaterParams.SourceComponent.FileName,
                    ErrorLevel = UpdateErrorLevel.Error,
                    ErrorMessage = string.Format("The list of bundles for {0} is null and invalid", componentUpdaterParams.SourceComponent.FileName)
                };
                componentUpdaterParams.Errors.Add(updateError);
                return false;
            }
            // No bundle held the component, so there is nothing to re-add and the step succeeds.
            if (componentUpdaterParams.DestBundles.Count == 0)
                return true;


            var componetsList = new List<IComponent>
                                    {componentUpdaterParams.SourceComponent};
            var validationList = new List<IBundleValidation>();

            // ToList gives the operation its own list of the bundles; validationList is passed by
            // ref, and the code below allows it to come back null.
            var succeeded = BundleOperations.AddComponentsToBundles(componetsList, componentUpdaterParams.DestBundles.ToList(), ref validationList);

            if (!succeeded)
            {
                // A failure that comes with no validation detail is taken to mean the user
                // canceled.
                if (validationList != null && validationList.Count > 0)
                {
                    foreach (var bundleValidation in validationList)
                    {
                        if (bundleValidation.ValidationResults.Count > 0)
                        {
                            var results = bundleValidation.ValidationResults;
                            // Only the first key of each validation's results is examined; e.g. a
                            // validation whose first key is Platform yields one "Invalid Platform"
                            // warning named after the first file listed under Platform, whatever
                            // other keys it also holds.
                            switch (results.Keys.ToArray()[0])
                            {
                                case eValidationState.Success: //should always pass, don't need to update status since adding is mandatory
                                    break;
                                case eValidationState.OSArchitecture:
                                    componentUpdaterParams.Errors.Add(new UpdateActionError
                                    {
                                        ComponentName = results[eValidationState.OSArchitecture][0].FileName,
                                        ErrorLevel = UpdateErrorLevel.Warning,
                                        ErrorMessage = "Invalid Operating System"
                                    });
                                    break;
                                case eValidationState.Platform:
                                    componentUpdaterParams.Errors.Add(new UpdateActionError
                                    {
                                        ComponentName = results[eValidationState.Platform][0].FileName,
                                        ErrorLevel = UpdateErrorLevel.Warning,
                                        ErrorMessage = "Invalid Platform"
                                    });
                                    break;
                                case eValidationState.Type:
                                    componentUpdaterParams.Errors.Add(new UpdateActionError
                                    {
                                        ComponentName = results[eValidationState.Type][0].FileName,
                                        ErrorLevel = UpdateErrorLevel.Warning,
                                        ErrorMessage = "Invalid Type"
                                    });
                                    break;
                                case eValidationState.PlatformsLimit:
                                    componentUpdaterParams.Errors.Add(new UpdateActionError
                                    {
                                        ComponentName = results[eValidationState.PlatformsLimit][0].FileName,
                                        ErrorLevel = UpdateErrorLevel.Warning,
                                        ErrorMessage = "Invalid number of platforms"
                                    });
                                    break;
                                default:
                                    // A state not handled above aborts the step with an exception
                                    // instead of an entry in Errors.
                                    throw new ArgumentOutOfRangeException();
                            }
                        }
                    }
                }
                else
                {
                    componentUpdaterParams.Errors.Add(new UpdateActionError
                    {
                        ComponentName = componentUpdaterParams.SourceComponent.FileName,
                        ErrorLevel = UpdateErrorLevel.Warning,
                        ErrorMessage = "User canceled."
                    });
                }
                // Warnings only were added, yet the step still reports failure because the add
                // itself did not succeed.
                return false;
            }
            return true;
        }
        #endregion
    }
}
