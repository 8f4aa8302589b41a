/*
 * Static helpers that read the first entry of optional manifest arrays. When an array or its
 * nested Display array is null or empty, they return string.Empty or a default model rather than
 * throwing.
 */
using System;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.CatalogParser.Import
{
    public class ImporterUtilities
    {
        /// <summary>
        /// Returns the first Display value of the first Name, or an empty string when either level
        /// is null or empty.
        /// </summary>
        internal static string GetName(Name[] names)
        {
            var displayName = string.Empty;

            if (names != null && names.Length > 0 && names[0].Display != null && names[0].Display.Length > 0)
                displayName = names[0].Display[0].Value;
            return displayName;
        }

        /// <summary>
        /// Takes System.Array so one check serves every generated element type; a null array counts
        /// as empty.
        /// </summary>
        internal static bool ArrayNullOrEmpty(Array array)
        {
            if (array == null)
                return true;
            return array.Length == 0;
        }

        /// <summary>
        /// Returns the first ImportantInfo's URL, which may itself be null; later entries are
        /// ignored.
        /// </summary>
        internal static string GetImportantInfo(ImportantInfo[] importantInfos)
        {
            var url = string.Empty;
            if (!ArrayNullOrEmpty(importantInfos))
                url = importantInfos[0].URL;
            return url;
        }

        /// <summary>
        /// Follows the same first-entry rule as GetImportantInfo but returns the first Display text
        /// instead of the URL, checking the Display array as well.
        /// </summary>
        internal static string GetImportantInfoDisplay(ImportantInfo[] importantInfos)
        {
            var url = string.Empty;
            if (!ArrayNullOrEmpty(importantInfos) && !ArrayNullOrEmpty(importantInfos[0].Display))
                url = importantInfos[0].Display[0].Value;
            return url;
        }

        internal static string GetDescription(Description[] descriptions)
        {
            var displayDescription = string.Empty;
            if (descriptions != null && descriptions.Length > 0 && descriptions[0].Display != null &&
                descriptions[0].Display.Length > 0)
                displayDescription = descriptions[0].Display[0].Value;
            return displayDescription;
        }

        /// <summary>
        /// Returns a new model with a fresh Guid even for null or empty input, leaving Code and
        /// Name unset in that case. The model is not added to any repository here.
        /// </summary>
        internal static ComponentTypeCoreModel GetComponentType(ComponentType[] componentTypes)
        {
            var componentTypeCoreModel = new ComponentTypeCoreModel();
            componentTypeCoreModel.Id = Guid.NewGuid();
            if (!ArrayNullOrEmpty(componentTypes))
            {
                componentTypeCoreModel.Code = componentTypes[0].value;
                if (!ArrayNullOrEmpty(componentTypes[0].Display))
                    componentTypeCoreModel.Name = componentTypes[0].Display[0].Value;
            }
            return componentTypeCoreModel;
        }
    }
}
