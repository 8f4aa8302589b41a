/*
 * Static helpers shared by the exporters for building manifest elements. Every piece of display
 * text goes through SetDisplay, which wraps it in a single English Display entry. Each element
 * helper returns a one-element array, matching the array-typed manifest properties.
 * DateTimeToString gives timestamps a fixed UTC form.
 */
using RMDataServiceLibrary.RMDataStructure;
using System;

namespace RMDataServiceLibrary.CatalogParser.Export
{
    public static class ExporterUtilities
    {
        /// <summary>
        /// Held in a static field, so its value is shared by all callers in the process.
        /// </summary>
        private static bool useCdata = false;
        public static bool UseCdata
        {
            get { return useCdata; }
            set { useCdata = value; }
        }

        public static Display[] SetDisplay(string value)
        {
            var display = new Display();
            // The language is always "en", whatever the text is.
            display.lang = "en";
            display.Value = value;
            var arrDisplay = new[] { display };
            return arrDisplay;
        }

        public static string DateTimeToString(DateTime dateTime)
        {
            // Treats the input as local time, using the local zone's offset at that moment, and
            // then converts it to UTC. For example, 10:00 local at UTC+2 becomes 08:00. A DateTime
            // whose Kind is Utc makes the DateTimeOffset constructor throw unless the local offset
            // at that moment is zero.
            var dateOffset = new DateTimeOffset(dateTime, TimeZoneInfo.Local.GetUtcOffset(dateTime));
            // The value is already UTC, so the suffix "+00:00" is always written as a literal.
            return dateOffset.UtcDateTime.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'+00:00'");
        }

        public static Name[] SetName(string name)
        {
            var nameDisplay = new Name
            {
                Display = SetDisplay(name)
            };
            var nameDisplays = new[] { nameDisplay };
            return nameDisplays;
        }

        public static Description[] SetDescription(string description)
        {
            var describe = new Description
            {
                Display = SetDisplay(description)
            };
            var desDisplays = new[] { describe };
            return desDisplays;
        }

        /// <summary>
        /// The URL is set even when it is null or empty. Display is added only when text was
        /// supplied.
        /// </summary>
        public static ImportantInfo[] SetImportantInfo(string importantInfo, string importantInfoText)
        {
            var info = new ImportantInfo();
            info.URL = importantInfo;
            if (importantInfoText != null)
            {
                info.Display = SetDisplay(importantInfoText);
            }
            var importantInfos = new[] { info };
            return importantInfos;
        }

        /// <summary>
        /// The name becomes the display text and the code becomes the value. SetCategory and
        /// SetLuCategory below follow the same pattern for their models.
        /// </summary>
        public static ComponentType[] SetComponentType(ComponentTypeCoreModel componentTypeCoreModel)
        {
            var type = new ComponentType
            {
                Display = SetDisplay(componentTypeCoreModel.Name),
                value = componentTypeCoreModel.Code
            };
            var types = new[] { type };
            return types;
        }

        public static Category[] SetCategory(CategoryCoreModel categoryCoreModel)
        {
            var cat = new Category
            {
                Display = SetDisplay(categoryCoreModel.Name),
                value = categoryCoreModel.Code
            };
            var cats = new[] { cat };
            return cats;
        }

        public static ManifestSoftwareComponentLUCategory[] SetLuCategory(LuCategoryCoreModel luCategoryCoreModel)
        {
            var cat = new ManifestSoftwareComponentLUCategory
            {
                Display = SetDisplay(luCategoryCoreModel.Name),
                value = luCategoryCoreModel.Code
            };
            var cats = new[] { cat };
            return cats;
        }
    }
}
