/*
 * Builds an HTML report of a component update run from an UpdateDirector. It loads an embedded
 * HTML template and replaces comment placeholders with the run date, the two repository names,
 * success, error and total counts, and a table body for each of four updater groups. It then
 * collapses the whitespace around tags. Table rows are built as XElements. A failing component
 * gets a red "Fail" row followed by a row listing its problems. A successful component gets a
 * "Success" row, plus a row of any informational messages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Interfaces.Applications.Objects;
using RMDataModels;
using RMDataModels.UpdaterDataModels;

namespace RMCoreLibrary.Updater.Updater
{
    /// <summary>
    /// Prepares a html component update report from <see cref="UpdateDirector"/> object
    /// </summary>
    public class ComponentUpdateReport
    {
        /// <summary>
        /// Each group key is spliced into placeholder names such as
        /// "&lt;!--NEWER_VERSIONS_DATA_ROWS--&gt;" or "&lt;!--CHANGED_FILES_SUCCESS_COUNT--&gt;".
        /// NEWER_VERSIONS also selects the nine-column table layout instead of the six-column one.
        /// </summary>
        private const string NEWER_VERSIONS = "NEWER_VERSIONS";
        private const string CHANGED_FILES = "CHANGED_FILES";
        private const string REMOVE_FILES = "REMOVE_FILES";
        private const string ADD_DEVICES = "ADD_DEVICES";
        /// <summary>
        /// The constructor guarantees that the four updater lists on this director are non-null,
        /// though any of them may be empty.
        /// </summary>
        private UpdateDirector updateDirector;
        
        /// <summary>
        /// Final report generator to determine data, counts, sorting and html template
        /// </summary>
        /// <param name="updateDirector"></param>
        /// <exception cref="ArgumentNullException">UpdateDirector not specified</exception>
        public ComponentUpdateReport(UpdateDirector updateDirector)
        {
            // ComponentUpdaters can't be null, but they can be 0 length.
            if (updateDirector == null ||
                updateDirector.AddComponentsComponentUpdaters == null ||
                updateDirector.ChangedFilesComponentUpdaters == null ||
                updateDirector.RemoveFilesComponentUpdaters == null ||
                updateDirector.UpdateVersionComponentUpdaters == null)
            {
                // Every one of the five null checks throws this same exception, which names the
                // director parameter.
                throw new ArgumentNullException("updateDirector");
            }

            this.updateDirector = updateDirector; 
        }

        /// <summary>
        /// Convert report to html string
        /// </summary>
        /// <returns>report html template</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Not worried about any particular exception.")]
        public string ToHtml()
        {
            // The template is filled outside the try, so any failure while building the report
            // reaches the caller; only the whitespace collapsing is guarded.
            string htmlReport = GetHtmlReport();
            try
            {
                // MainWindow C# uses report as Browser Source to show report and they don't seem to like new lines
                string result;
                // Whitespace runs next to tags become one space, so "<td>\n    <b>" turns into
                // "<td> <b>" after both passes. Text that merely sits beside a tag is trimmed the
                // same way, so "Name\n<" becomes "Name <".
                result = Regex.Replace(htmlReport, @"\s+<", " <", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                result = Regex.Replace(result, @">\s+", "> ", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                return result;
            }
            catch (Exception)
            {
                // If either replacement throws, the filled but unflattened HTML is returned
                // instead.
                return htmlReport;
            }
        }

        /// <summary>
        /// Saves report to specified file path
        /// </summary>
        /// <param name="filePath">Path to save report.  For example: "C:\PATH\reportFile.htm"</param>
        /// <returns>report html</returns>
        public string ToHtml(string filePath)
        {
            // The path is validated before any report is built, so a bad path throws without
            // rendering anything.
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException("filePath");
            }
        
            // For "C:\PATH\reportFile.htm" this gives "C:\PATH". A bare name such as "report.htm"
            // gives an empty directory and is rejected, so the target folder must be part of the
            // path and must already exist.
            string dirPath = Path.GetDirectoryName(filePath);
            if (string.IsNullOrEmpty(dirPath) || !Directory.Exists(dirPath))
            {
                throw new ArgumentException("Path does not represent a valid directory", "filePath");
            }
        
            // A path that ends in a directory separator has an empty file name and is rejected
            // here.
            string file = Path.GetFileName(filePath);
            if (string.IsNullOrEmpty(file))
            {
                throw new ArgumentException("File name not specified", "filePath");
            }
        
            string html = ToHtml();
            // Passing false overwrites an existing file rather than appending. Disposing the
            // writer flushes it, and the returned string is exactly the text written.
            using (StreamWriter sw = new StreamWriter(filePath, false))
            {
                sw.Write(html);
            }
        
            return html;
        }

        /// <summary>
        /// The resource name is the executing assembly's name followed by
        /// ".Media.COMPONENT_UPDATE_REPORT_TEMPLATE.htm". When the resource is absent the result is
        /// empty, every later replacement finds nothing, and the report comes out as an empty
        /// string.
        /// </summary>
        private static string RetrieveHtmlUpdateTemplate()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            //Would love to use ResourceManager, but it doesn't work with non compiled files.
            Stream stream = asm.GetManifestResourceStream(asm.GetName().Name + ".Media.COMPONENT_UPDATE_REPORT_TEMPLATE.htm");
            if (stream != null)
            {
                StreamReader reader = new StreamReader(stream);
                return reader.ReadToEnd();
            }

            return string.Empty;
        }
        
        private string GetHtmlReport()
        {
            // StringBuilder.Replace substitutes every occurrence of a placeholder, so a template
            // may repeat a marker.
            StringBuilder template = new StringBuilder(RetrieveHtmlUpdateTemplate());

            // Replace header data and totals.
            DateTime now = DateTime.Now;
            // Both parts use the current culture's local formats, giving a short date, a space,
            // then the long time.
            template.Replace(@"<!--RUN_DATE-->", now.ToShortDateString() + " " + now.ToLongTimeString());
            // Repositories come from the director's Summary and render as "Name (Location)", or as
            // the location alone when no name is set.
            template.Replace(@"<!--DESTINATION_NAME-->", getRepoName(updateDirector.Summary.DestinationRepository));
            template.Replace(@"<!--SOURCE_NAME-->", getRepoName(updateDirector.Summary.SourceRepository));
            asssignCounts(template);

            //Replace the body rows for each group.
            template.Replace("<!--" + NEWER_VERSIONS + "_DATA_ROWS-->", GetHtmlGenericComponents(updateDirector.UpdateVersionComponentUpdaters, NEWER_VERSIONS));
            template.Replace("<!--" + CHANGED_FILES + "_DATA_ROWS-->", GetHtmlGenericComponents(updateDirector.ChangedFilesComponentUpdaters, CHANGED_FILES));
            template.Replace("<!--" + REMOVE_FILES + "_DATA_ROWS-->", GetHtmlGenericComponents(updateDirector.RemoveFilesComponentUpdaters, REMOVE_FILES));
            template.Replace("<!--" + ADD_DEVICES + "_DATA_ROWS-->", GetHtmlGenericComponents(updateDirector.AddComponentsComponentUpdaters, ADD_DEVICES));

            return template.ToString();
        }
        
        private void asssignCounts(StringBuilder sb)
        {
            // A component counts as a success when it has no errors or only Information ones. It
            // counts as an error when any entry has another level. The two conditions are
            // complementary, so each total equals the list's length. For example, errors
            // [Information, Warning] count as one error and zero successes.
            int nvSuccessCount = updateDirector.UpdateVersionComponentUpdaters.Count(c => c.ActionErrors.Count == 0 || c.ActionErrors.All(e => e.ErrorLevel == UpdateErrorLevel.Information));
            int nvErrorCount = updateDirector.UpdateVersionComponentUpdaters.Count(c => c.ActionErrors.Any(e => e.ErrorLevel != UpdateErrorLevel.Information));
            int cfSuccessCount = updateDirector.ChangedFilesComponentUpdaters.Count(c => c.ActionErrors.Count == 0 || c.ActionErrors.All(e => e.ErrorLevel == UpdateErrorLevel.Information));
            int cfErrorCount = updateDirector.ChangedFilesComponentUpdaters.Count(c => c.ActionErrors.Any(e => e.ErrorLevel != UpdateErrorLevel.Information));
            int rfSuccessCount = updateDirector.RemoveFilesComponentUpdaters.Count(c => c.ActionErrors.Count == 0 || c.ActionErrors.All(e => e.ErrorLevel == UpdateErrorLevel.Information));
            int rfErrorCount = updateDirector.RemoveFilesComponentUpdaters.Count(c => c.ActionErrors.Any(e => e.ErrorLevel != UpdateErrorLevel.Information));
            int addSuccessCount = updateDirector.AddComponentsComponentUpdaters.Count(c => c.ActionErrors.Count == 0 || c.ActionErrors.All(e => e.ErrorLevel == UpdateErrorLevel.Information));
            int addErrorCount = updateDirector.AddComponentsComponentUpdaters.Count(c => c.ActionErrors.Any(e => e.ErrorLevel != UpdateErrorLevel.Information));

            // Totals are computed as success plus error rather than read from the list.
            sb.Replace("<!--" + NEWER_VERSIONS + "_SUCCESS_COUNT-->", nvSuccessCount.ToString());
            sb.Replace("<!--" + NEWER_VERSIONS + "_ERROR_COUNT-->", nvErrorCount.ToString());
            sb.Replace("<!--" + NEWER_VERSIONS + "_TOTAL_COUNT-->", (nvSuccessCount + nvErrorCount).ToString());
            sb.Replace("<!--" + CHANGED_FILES + "_SUCCESS_COUNT-->", cfSuccessCount.ToString());
            sb.Replace("<!--" + CHANGED_FILES + "_ERROR_COUNT-->", cfErrorCount.ToString());
            sb.Replace("<!--" + CHANGED_FILES + "_TOTAL_COUNT-->", (cfSuccessCount + cfErrorCount).ToString());
            sb.Replace("<!--" + REMOVE_FILES + "_SUCCESS_COUNT-->", rfSuccessCount.ToString());
            sb.Replace("<!--" + REMOVE_FILES + "_ERROR_COUNT-->", rfErrorCount.ToString());
            sb.Replace("<!--" + REMOVE_FILES + "_TOTAL_COUNT-->", (rfSuccessCount + rfErrorCount).ToString());
            sb.Replace("<!--" + ADD_DEVICES + "_SUCCESS_COUNT-->", addSuccessCount.ToString());
            sb.Replace("<!--" + ADD_DEVICES + "_ERROR_COUNT-->", addErrorCount.ToString());
            sb.Replace("<!--" + ADD_DEVICES + "_TOTAL_COUNT-->", (addSuccessCount + addErrorCount).ToString());
        }
        
        /// <summary>
        /// Returns one complete tbody element for a group. Failures are listed first and successes
        /// second, each in list order. A null or empty list, or one that yields no rows, gives a
        /// single "No rows found." row.
        /// </summary>
        private static string GetHtmlGenericComponents(IList<ComponentUpdater> gcomponentUpdaters, string type)
        {
            List<XElement> rows = new List<XElement>();

            if (gcomponentUpdaters != null && gcomponentUpdaters.Count > 0)
            {
                // Retrieve all components that had an error
                var failures = gcomponentUpdaters.Where(c =>
                                                        c.ActionErrors != null && c.ActionErrors.Count > 0 &&
                                                        c.ActionErrors.Any(e => e.ErrorLevel == UpdateErrorLevel.Fatal || e.ErrorLevel == UpdateErrorLevel.Error ||
                                                        e.ErrorLevel == UpdateErrorLevel.Warning));

                foreach (ComponentUpdater c in failures)
                {
                    // Each failure contributes two rows: the red component row, then a full-width
                    // row listing its problems.
                    rows.Add(getComponentDisplayRow(c, "Fail", type));
                    // Information entries are left out of a failed component's detail list, so
                    // only the problem entries are shown.
                    var actionErrors = c.ActionErrors.Where(e => e.ErrorLevel == UpdateErrorLevel.Error || e.ErrorLevel == UpdateErrorLevel.Fatal ||
                                                                  e.ErrorLevel == UpdateErrorLevel.Warning);
                    rows.Add(getActionErrorDisplayRow(actionErrors, type));

                }

                // Rerieve all components that succeeded.
                IEnumerable<ComponentUpdater> successes = gcomponentUpdaters.Where(c => c.ActionErrors == null ||
                                                                           c.ActionErrors.Count == 0 ||
                                                                           c.ActionErrors.All(e => e.ErrorLevel == UpdateErrorLevel.Information));

                foreach (ComponentUpdater c in successes)
                {
                    rows.Add(getComponentDisplayRow(c, "Success", type));
                    // A success with no entries gets only its component row. One with
                    // informational entries also gets a detail row listing them.
                    if (c.ActionErrors != null && c.ActionErrors.Count > 0)
                    {
                        var actionErrors = c.ActionErrors.Where(e => e.ErrorLevel == UpdateErrorLevel.Information).ToList();
                        rows.Add(getActionErrorDisplayRow(actionErrors, type));
                    }
                }
            }

            if (rows.Count > 0)
            {
                // DisableFormatting keeps the fragment on one line. XElement escapes text content,
                // so component names cannot inject markup.
                return new XElement("tbody", rows).ToString(SaveOptions.DisableFormatting);
            }
        
            // Display message on all rows found.
            string colspan = (type == NEWER_VERSIONS) ? "9" : "6";
            return "<tbody><tr><td class=\"content\" colspan=\"" + colspan + "\">&nbsp;No rows found.</td></tr></tbody>";
        }
        
        /// <summary>
        /// Converts UpdateVersionErrors to report html formatted UpdateVersionErrors
        /// </summary>
        /// <param name="actionErrors">UpdateVersionErrors</param>
        /// <returns>Report formatted UpdateVersionErrors</returns>
        private static IEnumerable<XElement> getActionErrorHtml(IEnumerable<UpdateActionError> actionErrors)
        {
            // Each message becomes a list item such as "[Warning] Component to update no longer
            // exists in Destination Repository. ", using the enum name of the level.
            var result = actionErrors.Select(ex => new XElement("li", string.Format("[{0}] {1}", ex.ErrorLevel, ex.ErrorMessage)));
            return result.ToList();
        }

        /// <summary>
        /// The result string is both the first cell's text and the trigger for red styling. Only
        /// "Fail" gets a style, and the null attribute for success rows is simply ignored by
        /// XElement.
        /// </summary>
        private static XElement getComponentDisplayRow(ComponentUpdater component, string result, string type)
        {
            // Case sensitive to Template css classes
            XAttribute resultStyle = (result == "Fail") ? new XAttribute("style", "color:red;") : null;

            // For Component Updates, we have have a to include those componentss that may have been deleted.
            if (type == NEWER_VERSIONS)
            {
                // Newer-version rows set source and destination side by side: source file,
                // destination file, update type, urgency, source version, destination version,
                // source date, destination date. Missing sides show "N/A".
                IComponent sourceComponent = component.SourceComponent ?? getBlankComponent();
                return new XElement("tr",
                            new XElement("td", result, new XAttribute("class", "content"), resultStyle),
                            new XElement("td", sourceComponent.FileName, new XAttribute("class", "content")),
                            new XElement("td", getDeletedIfNoDestComponent(component).FileName, new XAttribute("class", "content")),
                            new XElement("td", sourceComponent.UpdateType, new XAttribute("class", "content")),
                            new XElement("td", sourceComponent.Urgency, new XAttribute("class", "content")),
                            new XElement("td", sourceComponent.Version, new XAttribute("class", "content")),
                            new XElement("td", getDeletedIfNoDestComponent(component).Version, new XAttribute("class", "content")),
                            new XElement("td", sourceComponent.Date, new XAttribute("class", "content")),
                            new XElement("td", getDeletedIfNoDestComponent(component).Date, new XAttribute("class", "content")));
            }

            // Other groups show one component, the source if set and otherwise the deleted copy.
            // Its columns run file name, update type, version, urgency, date, which is a different
            // order from the newer-versions layout.
            return new XElement("tr",
                    new XElement("td", result, new XAttribute("class", "content"), resultStyle),
                    new XElement("td", getComponent(component).FileName, new XAttribute("class", "content")),
                    new XElement("td", getComponent(component).UpdateType, new XAttribute("class", "content")),
                    new XElement("td", getComponent(component).Version, new XAttribute("class", "content")),
                    new XElement("td", getComponent(component).Urgency, new XAttribute("class", "content")),
                    new XElement("td", getComponent(component).Date, new XAttribute("class", "content")));
        }

        /// <summary>
        /// Included cases where Dest Component component was removed due to the backup or there wasn't more than 1 bundle to
        /// remove it from.
        /// </summary>
        /// <param name="componentUpdater"></param>
        /// <returns></returns>
        private static IComponent getDeletedIfNoDestComponent(ComponentUpdater componentUpdater)
        {
            // The destination is used only when it exists and has a non-empty file name. Otherwise
            // the deleted copy is used, and failing that a blank component whose fields all read
            // "N/A".
            return (componentUpdater.DestComponent != null && componentUpdater.DestComponent.FileName.Length > 0) ? componentUpdater.DestComponent : componentUpdater.DeletedComponent ?? getBlankComponent();
        }
        private static XElement getActionErrorDisplayRow(IEnumerable<UpdateActionError> actionErrors, string type)
        {
            // Builds a single cell spanning the whole row, with class contentEr, holding an
            // unordered list of the messages.
            return new XElement("tr", new XElement("td", 
                                                    new XAttribute("colspan", (type == NEWER_VERSIONS) ? "9" : "6"), 
                                                    new XAttribute("class", "contentEr"),
                                                    new XElement("ul", getActionErrorHtml(actionErrors))));
        }
        
        /// <summary>
        /// Returns repository name or location if name is null/empty
        /// </summary>
        /// <param name="repository">Repository</param>
        /// <returns>Name (Location)</returns>
        private static string getRepoName(IRepository repository)
        {
            if (repository == null)
            {
                return string.Empty;
            }
        
            // For example, Name "A" and Location "L" give "A (L)", while an empty Name gives just
            // "L".
            return string.IsNullOrEmpty(repository.Name) ? repository.Location : string.Format(CultureInfo.CurrentCulture, "{0} ({1})", repository.Name, repository.Location);
        }

        /// <summary>
        /// Returns first non null component found in componentUpdater component properties
        /// precedence: SourceComponent, DeletedComponent
        /// </summary>
        /// <param name="componentUpdater">ComponentUpdater</param>
        /// <returns>First component not null or Blank component</returns>
        private static IComponent getComponent(ComponentUpdater componentUpdater)
        {
            return componentUpdater.SourceComponent ?? componentUpdater.DeletedComponent ?? getBlankComponent();
        }

        private static IComponent getBlankComponent()
        {
            // All six fields read "N/A", so every report column shows that text when no real
            // component is available.
            return new ComponentDM("N/A", "N/A", "N/A", "N/A", "N/A", "N/A");
        }
    }
}
