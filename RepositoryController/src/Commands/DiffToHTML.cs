/*
 * Renders comparison results between a base and a comparison repository as an HTML page and saves
 * it to a file, with one table for each result set. The constructor only stores the collections
 * and the output path. Execute builds the whole page in a StringWriter: DiffHTMLStart opens html
 * and body, OutputVersionDiff and OutputComponentList add tables, and DiffHTMLEnd closes the page.
 * Only then does Execute create the parent folder and write the file. The helpers rely on
 * HtmlTextWriter's tag stack, where each RenderEndTag closes the most recently opened tag, so
 * every Start call must be paired with its End call in reverse order.
 */
using System.Collections.Generic;
using System.IO;
using System.Web.UI;
using Utilities;
using Interfaces.Applications.Objects;

namespace RepositoryController.Commands
{
    /// <summary>
    /// Does all its work in Execute; the constructor keeps references to the caller's collections,
    /// so their contents are read when Execute runs, not when the command is created.
    /// </summary>
    internal sealed class DiffToHTML : Interfaces.Applications.ICommand 
    {
        #region Private Data
        private readonly string strBaseRepositoryName;
        private readonly string strComparisonRepositoryName;
        /// <summary>
        /// Any of the four result collections may be null; Execute then leaves that section's table
        /// out of the page entirely.
        /// </summary>
        private readonly List<Interfaces.Applications.Objects.IComponent> lstAddedResult;
        private readonly List<Interfaces.Applications.Objects.IComponent> lstRemovedResult;
        private readonly List<Interfaces.Applications.Objects.IComponent> lstHashDiffResult;
        /// <summary>
        /// Each key is a base component and its list holds comparison components; every key and
        /// list-entry pair becomes one table row.
        /// </summary>
        private readonly Dictionary<Interfaces.Applications.Objects.IComponent, List<Interfaces.Applications.Objects.IComponent>> dicVersionDiffResult;
        private readonly string strOutFilePath;
        #endregion

        #region Public Methods
        /// <summary>
        /// Does no validation: null collections are accepted, and only a null or empty output path
        /// is replaced.
        /// </summary>
        public DiffToHTML(string strBaseRepositoryName, string strComparisonRepositoryName, List<Interfaces.Applications.Objects.IComponent> lstAddedResult,List<Interfaces.Applications.Objects.IComponent> lstRemovedResult, List<Interfaces.Applications.Objects.IComponent> lstHashDiffResult, Dictionary<Interfaces.Applications.Objects.IComponent, List<Interfaces.Applications.Objects.IComponent>> dicVersionDiffResult, string strOutFilePath)
        {
            this.strBaseRepositoryName = strBaseRepositoryName;
            this.strComparisonRepositoryName = strComparisonRepositoryName;
            this.lstAddedResult = lstAddedResult;
            this.lstRemovedResult = lstRemovedResult;
            this.lstHashDiffResult = lstHashDiffResult;
            this.dicVersionDiffResult = dicVersionDiffResult;

            this.strOutFilePath = strOutFilePath;

            // An empty or missing path writes "diff.html" into the working directory.
            if (this.strOutFilePath == null || this.strOutFilePath == string.Empty)
            {
                this.strOutFilePath = "diff.html";
            }
        }

        /// <summary>
        /// The whole page is built in memory first, so a failure while building writes no file.
        /// </summary>
        public IStatus Execute()
        {
            // The status is OK whenever Execute returns; nothing here catches exceptions, so a
            // failure while building or writing propagates instead of changing this status.
            Objects.CommandStatus cmdStatus = new Objects.CommandStatus(eStatus.OK);
            using (StringWriter sw = new StringWriter())
            using (HtmlTextWriter writer = new HtmlTextWriter(sw))
            {
                // Leaves the body tag open, so every table written below lands inside the body.
                DiffHTMLStart(writer);

                // Sections are written in a fixed order; a null result omits its table entirely.
                if (dicVersionDiffResult != null)
                {
                    OutputVersionDiff(writer, "Version Differences", dicVersionDiffResult);
                }
                if (lstHashDiffResult != null)
                {
                    OutputComponentList(writer, "Hash Differences", lstHashDiffResult);
                }
                if (lstRemovedResult != null)
                {
                    OutputComponentList(writer, "Removed Components", lstRemovedResult);
                }
                if (lstAddedResult != null)
                {
                    OutputComponentList (writer, "Added Components", lstAddedResult);
                }
                DiffHTMLEnd(writer);

                // Create an output directory for the file, and then save
                DirectoryInfo info = new DirectoryInfo(this.strOutFilePath);
                // DirectoryInfo is used only to find the parent folder of the output file path.
                string strParentFolder = info.Parent.FullName;

                // For "C:\reports\weekly\diff.html" the parent is "C:\reports\weekly"; for the
                // default "diff.html" it is the working directory itself. The folder is prepared
                // before StreamWriter opens the file in it.
                FileIOOperations.ConstructNestedFoldersIfNeeded(strParentFolder);

                
                // Overwrites any existing file at the path.
                using (StreamWriter writerOutFile = new StreamWriter(this.strOutFilePath))
                {
                    // sw now holds the complete page, because DiffHTMLEnd has already closed the
                    // body and html tags.
                    writerOutFile.Write(sw.ToString());
                    writerOutFile.Close();
                    return cmdStatus;
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Builds a four-column table: the title row, a header row, then one row per component in
        /// list order. An empty list produces a table with only the title and header rows.
        /// </summary>
        private void OutputComponentList(HtmlTextWriter writer, string title, List<Interfaces.Applications.Objects.IComponent> lstComponents)
        {
            TableStart(writer, title);
                RowStart(writer);
                    // Header Row
                    WriteColumn(writer, "File Name");
                    WriteColumn(writer, "Release Date");
                    WriteColumn(writer, "Update Type");
                    WriteColumn(writer, "Criticality");
                RowEnd(writer);

                if (lstComponents != null)
                {
                    foreach (Interfaces.Applications.Objects.IComponent currentComponent in lstComponents)
                    {
                        RowStart(writer);
                            WriteColumn(writer, currentComponent.FileName);
                            WriteColumn(writer, currentComponent.Date);
                            WriteColumn(writer, currentComponent.UpdateType);
                            // The Criticality column shows each component's Urgency value.
                            WriteColumn(writer, currentComponent.Urgency);
                        RowEnd(writer);
                    }
                }

            TableEnd(writer);
        }

        /// <summary>
        /// Builds a ten-column table with base and comparison headings in adjacent pairs. For
        /// example, a key whose list holds two components produces two rows that repeat the key's
        /// values, and a key with an empty list produces no rows.
        /// </summary>
        private void OutputVersionDiff(HtmlTextWriter writer, string title, Dictionary<Interfaces.Applications.Objects.IComponent, List<Interfaces.Applications.Objects.IComponent>> dicVersionDiffResult)
        {
            TableStart(writer, title);
                RowStart(writer);
                    // Header Row
                    WriteColumn(writer, "Base File Name");
                    WriteColumn(writer, "Comparison File Name");

                    WriteColumn(writer, "Base Version");
                    WriteColumn(writer, "Comparison Version");

                    WriteColumn(writer, "Base Release Date");
                    WriteColumn(writer, "Comparison Release Date");

                    WriteColumn(writer, "Base Update Type");
                    WriteColumn(writer, "Comparison Update Type");

                    WriteColumn(writer, "Base Criticality");
                    WriteColumn(writer, "Comparison Criticality");

                RowEnd(writer);

                if (dicVersionDiffResult != null)
                {
                    foreach (KeyValuePair<Interfaces.Applications.Objects.IComponent, List<Interfaces.Applications.Objects.IComponent>> currentPair in dicVersionDiffResult)
                    {
                        Interfaces.Applications.Objects.IComponent baseComponent = currentPair.Key;

                        // One row is written for each comparison component paired with the base
                        // component.
                        foreach (Interfaces.Applications.Objects.IComponent comparisonComponent in currentPair.Value)
                        {
                            RowStart(writer);
                                // The comparison component is written under the Base headings and
                                // the base component under the Comparison headings, column by
                                // column.
                                WriteColumn(writer, comparisonComponent.FileName);
                                WriteColumn(writer, baseComponent.FileName);

                                WriteColumn(writer, comparisonComponent.Version);
                                WriteColumn(writer, baseComponent.Version);

                                WriteColumn(writer, comparisonComponent.Date);
                                WriteColumn(writer, baseComponent.Date);

                                WriteColumn(writer, comparisonComponent.UpdateType);
                                WriteColumn(writer, baseComponent.UpdateType);

                                WriteColumn(writer, comparisonComponent.Urgency);
                                WriteColumn(writer, baseComponent.Urgency);
                            RowEnd(writer);
                        }
                    }
                }

            TableEnd(writer);
        }


        /// <summary>
        /// With base "A" and comparison "B", the title is " Diff Report for Base: A    Comparison:
        /// B", including the leading space and the four-space gap. Unlike cell text, the title is
        /// written without HTML encoding.
        /// </summary>
        private void DiffHTMLStart(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Html);
                writer.RenderBeginTag(HtmlTextWriterTag.Head);
                    writer.RenderBeginTag(HtmlTextWriterTag.Title);
                        string strTitle = " Diff Report for Base: ";
                        // A null repository name leaves only the label in the title.
                        if (null != this.strBaseRepositoryName)
                        {
                            strTitle += this.strBaseRepositoryName;
                        }
                        strTitle += "    ";
                        strTitle += "Comparison: ";
                        if (null != this.strComparisonRepositoryName)
                        {
                            strTitle += this.strComparisonRepositoryName;
                        }
                        writer.Write(strTitle);
                    writer.RenderEndTag();
                    writer.WriteLine();
                writer.RenderEndTag();
                writer.WriteLine();

                // The body tag stays open until DiffHTMLEnd, which closes both body and html.
                writer.RenderBeginTag(HtmlTextWriterTag.Body);
        }

        /// <summary>
        /// Must follow DiffHTMLStart; it closes exactly two open tags.
        /// </summary>
        private void DiffHTMLEnd(HtmlTextWriter writer)
                {
                    // This first RenderEndTag closes the body tag left open by DiffHTMLStart.
                    writer.RenderEndTag();
                    writer.WriteLine();
                // This second RenderEndTag closes the html tag, which leaves the writer's tag
                // stack empty.
                writer.RenderEndTag();
                writer.WriteLine();
        }

        /// <summary>
        /// Encoding keeps component values from being read as markup: for example, "a&lt;b&amp;c"
        /// is written as "a&amp;lt;b&amp;amp;c".
        /// </summary>
        private void WriteColumn(HtmlTextWriter writer, string strColumnText)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
                writer.Write(System.Web.HttpUtility.HtmlEncode(strColumnText));
            writer.RenderEndTag();
        }

        /// <summary>
        /// Must be matched by RowEnd before the next RowStart, TableStart or TableEnd, because the
        /// tags close in stack order.
        /// </summary>
        private void RowStart(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
        }

        /// <summary>
        /// RenderEndTag closes whichever tag is innermost, which is the open tr when calls are
        /// paired. WriteLine places each row on its own line of the output.
        /// </summary>
        private void RowEnd(HtmlTextWriter writer)
        {
            writer.RenderEndTag();
            writer.WriteLine();
        }

        /// <summary>
        /// The title row stays inside the open table; TableEnd must close it.
        /// </summary>
        private void TableStart(HtmlTextWriter writer, string strTableTitle)
        {
            // The title row has one th cell and no column span, so the title sits above the first
            // column only. The title text is written unencoded.
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
                RowStart(writer);
                    writer.RenderBeginTag(HtmlTextWriterTag.Th);
                        writer.Write(strTableTitle);
                    writer.RenderEndTag();
                    writer.WriteLine();
                RowEnd(writer);
        }

        /// <summary>
        /// Closes the table only if all of its rows are already closed; an unmatched RowStart would
        /// make this call close the tr instead.
        /// </summary>
        private void TableEnd(HtmlTextWriter writer)
        {
            writer.RenderEndTag();
            writer.WriteLine();
        }
        #endregion
    }

}
