/*
 * Checks the filter objects that the search layer consumes. A filter set's text is each filter's
 * text joined with "|". Operating-system modes map to fixed codes or to the listed OS codes, and
 * platform names reduce to anchored model names. The last test saves filters under a temporary
 * XDG_DATA_HOME, reads them back per kind and deletes one. It restores the variable in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;
using Xunit;

namespace RepositoryManagerUtilitiesFilter.Tests
{
    public class SearchFilterTests
    {
        /// <summary>
        /// Job "apply a search filter": the operations drop the driver-pack filter and hand each
        /// remaining filter to the search as (SearchCriteria, ToString()); the search receiver
        /// switches on OS and System.
        /// </summary>
        [Fact]
        public void AppliedFilters_GiveTheCriteriaTheSearchReceiverHandles()
        {
            var filters = new SearchFilters();
            filters.AddFilter(new OperatingSystems(OperatingSystemFilter.Linux, null));
            // Only the part after the space in each platform name is kept and anchored: "Torritix
            // R720" becomes "^R720$", while "Precision" stays whole as "^Precision$".
            filters.AddFilter(new SupportedPlatforms(false, true, new List<string> { "Torritix R720", "Precision" }));
            // Dropped by FilterSearchFilters, which leaves two criteria.
            filters.AddFilter(new DriverPack(true, false));

            SearchFilters applied = SearchUtilities.FilterSearchFilters(filters);

            // Pairs each remaining filter's criterion with its text, the two values the search
            // receives.
            var criteria = applied.Filters.Select(f => new KeyValuePair<eSearchCriteria, string>(f.SearchCriteria, f.ToString())).ToList();
            Assert.Equal(new[]
            {
                new KeyValuePair<eSearchCriteria, string>(eSearchCriteria.OS, "LLXP"),
                new KeyValuePair<eSearchCriteria, string>(eSearchCriteria.System, "^R720$|^Precision$")
            }, criteria);
            // The set's text joins its filters' texts with "|" in the order they were added.
            Assert.Equal("LLXP|^R720$|^Precision$", applied.ToString());
        }

        /// <summary>
        /// All gives no text. Windows with no codes gives "LWXP". Linux with codes gives those
        /// codes joined by "|"; with no codes it gives "LLXP", as in the first test. Other gives
        /// "ANY" whatever codes are passed.
        /// </summary>
        [Theory]
        [InlineData(OperatingSystemFilter.All, new string[0], "")]
        [InlineData(OperatingSystemFilter.Windows, new string[0], "LWXP")]
        [InlineData(OperatingSystemFilter.Linux, new[] { "RHEL7", "SLES12" }, "RHEL7|SLES12")]
        [InlineData(OperatingSystemFilter.Other, new[] { "RHEL7" }, "ANY")]
        public void OperatingSystemsFilter_RendersTheOsSearchString(OperatingSystemFilter mode, string[] oses, string expected)
        {
            Assert.Equal(expected, new OperatingSystems(mode, oses.ToList()).ToString());
        }

        /// <summary>
        /// Jobs "save a search filter" and "manage filters": saved filters are read back per kind
        /// (bundle/component), sorted by name, with their filters intact, and can be deleted.
        /// </summary>
        [Fact]
        public void SavedFilters_AreReadBackSortedPerKind_AndDeleted()
        {
            string oldXdg = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            string dir = Path.Combine(Path.GetTempPath(), "FilterTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Points XDG_DATA_HOME at the temporary folder for the saves below.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dir);
            try
            {
                string error = "";
                var osFilters = new SearchFilters();
                osFilters.AddFilter(new OperatingSystems(OperatingSystemFilter.Windows, null));
                var platformFilters = new SearchFilters();
                platformFilters.AddFilter(new SupportedPlatforms(false, true, new List<string> { "R720" }));

                // The file name is passed both as the save target and on the object itself. The
                // boolean picks the kind: false stores a component filter.
                Assert.True(SearchUtilities.SaveSearchFilter("1.bin", new SerializedFilter("Windows only", "d1", osFilters) { FileName = "1.bin" }, false, ref error));
                Assert.True(SearchUtilities.SaveSearchFilter("2.bin", new SerializedFilter("R720", "d2", platformFilters) { FileName = "2.bin" }, false, ref error));
                // Saved with true, so it appears only in the bundle list read at the end of this
                // block.
                Assert.True(SearchUtilities.SaveSearchFilter("3.bin", new SerializedFilter("Bundle filter", "d3", osFilters) { FileName = "3.bin" }, true, ref error));

                List<SerializedFilter> components = SearchUtilities.GetSearchFilters(false, ref error).Cast<SerializedFilter>().ToList();
                // Sorted by name: "R720" comes before "Windows only" even though it was saved
                // second.
                Assert.Equal(new[] { "R720", "Windows only" }, components.Select(f => f.FilterName));
                // The round trip keeps each filter's criterion and text.
                Assert.Equal("^R720$", components[0].Filters.ToString());
                Assert.Equal(eSearchCriteria.OS, components[1].Filters.Filters.Single().SearchCriteria);
                Assert.Equal("LWXP", components[1].Filters.ToString());
                Assert.Equal(new[] { "Bundle filter" }, SearchUtilities.GetSearchFilters(true, ref error).Cast<SerializedFilter>().Select(f => f.FilterName));

                // Deletion is by file name within one kind.
                Assert.True(SearchUtilities.DeleteSearchFilter("2.bin", false, ref error));
                Assert.Equal(new[] { "Windows only" }, SearchUtilities.GetSearchFilters(false, ref error).Cast<SerializedFilter>().Select(f => f.FilterName));
                // None of the calls in the block reported an error.
                Assert.Equal("", error);
            }
            finally
            {
                // Restored inside finally and before the delete, so a failing assertion still
                // resets the variable.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldXdg);
                Directory.Delete(dir, true);
            }
        }
    }
}
