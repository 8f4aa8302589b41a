/*
 * Builds an in-memory catalog model of one repository and writes it out, with helpers to rewrite
 * and render the written XML. ExportRepository calls ReadDbCatalog, which loads the repository
 * header into the shared repositoryCoreModel field and then appends each entity set to it, some
 * from database readers and some from RMDatabaseCache, raising OnNotify progress between steps.
 * The model's base location is then replaced and ExportCatalog writes the model to the given path.
 * The static post-processing methods work on that written file afterwards: PostProcessXmlOutput
 * wraps Display text in CDATA, and GenerateReportFromXML turns it into HTML with a stylesheet
 * found beside the assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using System.Xml.Xsl;
using System.Xml;
using System.Xml.XPath;
using RollingLog;
using RMDataServiceLibrary.RMDatabase;
using RMDataServiceLibrary.RMDataStructure;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.CatalogParser.Export;

namespace RMDataServiceLibrary.DataServiceAPI
{
    public class ExportCatalogController
    {
        /// <summary>
        /// Repository that every reader and cache call in the export is scoped to; it is fixed at
        /// construction.
        /// </summary>
        private readonly Guid repositoryId;
        /// <summary>
        /// Model filled by ReadDbCatalog; the private Export helpers append to its collections, so
        /// it must be assigned before any of them runs.
        /// </summary>
        private RepositoryCoreModel repositoryCoreModel;
        /// <summary>
        /// Predicate that is true only when an element has content and its first child is a text
        /// node, e.g. &lt;Display&gt;abc&lt;/Display&gt; matches while &lt;Display/&gt; and
        /// &lt;Display&gt;&lt;b/&gt;x&lt;/Display&gt; do not.
        /// </summary>
        private static Func<XElement, bool> NonEmptyTextNode
        {
            get
            {
                return a => !a.IsEmpty && a.FirstNode != null && a.FirstNode.NodeType == XmlNodeType.Text;
            }
        }

        /// <summary>
        /// Progress values passed during an export are 15, 30, 45, 60, 75, 90 and finally 95 just
        /// before the catalog is written.
        /// </summary>
        public delegate void NotificationDelegate(string statusText, int progressValue);

        public event NotificationDelegate OnNotify;
        /// <summary>
        /// Written into the repository header's BaseLocation just before export, replacing the
        /// value read from the database.
        /// </summary>
        public string NewBaselocation { get; set; }

        /// <summary>
        /// Raises OnNotify only when a handler is attached, so with no subscribers the call does
        /// nothing.
        /// </summary>
        public void NotifyStatus(string statusText, int progress)
        {
            if (OnNotify != null)
            {
                OnNotify(statusText, progress);
            }
        }

        public ExportCatalogController(Guid repositoryId)
        {
            this.repositoryId = repositoryId;
        }

        /// <summary>
        /// Any exception from reading or writing is logged with its message and turned into a false
        /// result, so callers get no exception object.
        /// </summary>
        public bool ExportRepository(string catalogPath)
        {
            
            try
            {
                // ReadDbCatalog also stores this same model in the field, so the local and the
                // field refer to one object.
                var repositoryCoreModel = ReadDbCatalog();
                var exportCatalog = new ExportCatalog();
                repositoryCoreModel.RepoHeader.BaseLocation = NewBaselocation;
                NotifyStatus("Writing catalog", 95);
                exportCatalog.ExportManifest(repositoryCoreModel, catalogPath);
            }
            catch (Exception ex)
            {
                RollingTrace.TraceError("Exception exporting catalog: " + ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Order matters: the header read must come first because every later step appends to
        /// collections of the model it returns. Each status is raised before the step it names,
        /// e.g. 'Exporting Bundles' at 15 comes after the inventory component step.
        /// </summary>
        public RepositoryCoreModel ReadDbCatalog()
        {
            var readDbRepository = new ReadDbRepository();
            repositoryCoreModel = readDbRepository.ReadSingleRepository(repositoryId);
            ExportInvComponents();
            NotifyStatus("Exporting Bundles", 15);
            ExportBundles();
            NotifyStatus("Exporting Components", 30);
            ExportComponents();
            NotifyStatus("Exporting Component Types", 45);
            ExportComponentTypes();
            ExportCategories();
            ExportLuCategories();
            NotifyStatus("Exporting System types", 60);
            ExportSystems();
            NotifyStatus("Exporting Devices", 75);
            ExportDevices();
            ExportPciInfo();
            ExportDependicies();
            ExportSubComponents();
            NotifyStatus("Exporting Operating system types", 90);
            ExportBundleOs();
            ExportOperatingSystems();
            return repositoryCoreModel;
        }



        private void ExportBundles()
        {
            var readDbBundle = new ReadDbBundle();
            repositoryCoreModel.Bundles.AddRange(readDbBundle.ReadAllBundles(repositoryId));
        }
        private void ExportInvComponents()
        {
            var readDbInvComponent = new ReadDbInvComponent();
            repositoryCoreModel.InvComponents.AddRange(readDbInvComponent.ReadInvComponents(repositoryId));
        }

        private void ExportComponents()
        {
            var readDbComponent = new ReadDbComponent();
            repositoryCoreModel.Components.AddRange(readDbComponent.ReadAllComponents(repositoryId));
        }

        private void ExportDevices()
        {
            var readDbDevice = new ReadDbDevice();
            repositoryCoreModel.Devices.AddRange(readDbDevice.ReadAllDevices(repositoryId, true));
        }

        private void ExportComponentTypes()
        {
            var readDbComponentType = new ReadDbComponentType();
            repositoryCoreModel.ComponentTypes.AddRange(readDbComponentType.ReadAllComponentTypes(repositoryId));
        }

        private void ExportCategories()
        {
            var readDbCategory = new ReadDbCategory();
            repositoryCoreModel.Categories.AddRange(readDbCategory.ReadAllCategories(repositoryId));
        }

        private void ExportLuCategories()
        {
            var readDbLuCategory = new ReadDbLuCategory();
            repositoryCoreModel.LuCategories.AddRange(readDbLuCategory.ReadAllLuCategories(repositoryId));
        }

        private void ExportSystems()
        {
            var readDbSystem = new ReadDbSystem();
            // Bundle systems and component systems land in one list, bundle entries first.
            repositoryCoreModel.Systems.AddRange(readDbSystem.ReadAllBundleSystems(repositoryId));
            repositoryCoreModel.Systems.AddRange(readDbSystem.ReadAllComponentSystems(repositoryId));
        }
        private void ExportBundleOs()
        {
            var readDbBundeOs = new ReadDbBundeOs();
            repositoryCoreModel.BundleOs.AddRange(readDbBundeOs.ReadAllBundleOses(repositoryId));
        }
        private void ExportOperatingSystems()
        {
            var readDbOperatingSystem = new ReadDbOperatingSystem();
            repositoryCoreModel.OperatingSystems.AddRange(
                readDbOperatingSystem.ReadAllOperatingSystems(repositoryId));
            // Languages are loaded here as well, so they are exported together with operating
            // systems.
            var readDbLanguage = new ReadDbLanguage();
            repositoryCoreModel.Languages.AddRange(readDbLanguage.ReadAllLanguage(repositoryId));
        }


        private void ExportPciInfo()
        {
            var dbReadPciInfo = new ReadDbPCIInfo();
            // PCI info comes from the shared cache rather than a database read, and each entry is
            // stored keyed by its Id.
            var pciInfos = RMDatabaseCache.Instance.GetPciInfos(repositoryId);
            foreach (var pciInfo in pciInfos)
            {
                repositoryCoreModel.PcInfos.Add(pciInfo.Id, ReadDbPCIInfo.MapDbPCIInfo2CoreModel(pciInfo));
            }
            
        }
        private void ExportDependicies()
        {
            // Dependencies, like PCI info and subcomponents, are taken from RMDatabaseCache and
            // mapped to core-model objects one by one.
            List<Dependency> dependencyList = RMDatabaseCache.Instance.GetDependencies(repositoryId);
            foreach (var d in dependencyList)
            {
                repositoryCoreModel.DependencySet.Add(ReadDbDependency.MapDbDependency2CoreModel(d));
            }
            
        }
        private void ExportSubComponents()
        {
            List<SubComponent> subComponentList = RMDatabaseCache.Instance.GetSubComponents(repositoryId);
            foreach (var sc in subComponentList)
            {
                repositoryCoreModel.SubComponentSet.Add(ReadDbSubComponents.MapDbSubComponent2CoreModel(sc));
            }

        }

        #region Post Processing
        
        /// <summary>
        /// Must run on a catalog already written to disk; it loads the file, rewrites it and saves
        /// it back over the same path.
        /// </summary>
        public static void PostProcessXmlOutput(string catalogPath)
        {
            {
                XElement xmlDataToParse = XElement.Load(catalogPath);

                //Post Processing virtually any text type node inside the 'display' tag. Since we dont expect anything dispaly
                //to ever contain XML anyway, this is fine
                foreach (var node in xmlDataToParse.Elements("SoftwareComponent").Descendants("Display"))
                {
                    // Only Display elements under top-level SoftwareComponent elements are
                    // visited; a match has its content replaced by one CDATA section holding the
                    // element's full text value.
                    if (NonEmptyTextNode(node))
                    {
                        node.ReplaceNodes(new XCData(node.Value));
                    }
                }
                // Encoding.Unicode writes UTF-16 with a byte-order mark, and append is false, so
                // the original file is overwritten.
                using (TextWriter tw = new StreamWriter(catalogPath, false, Encoding.Unicode))
                    xmlDataToParse.Save(tw);
            }

        }

        /// <summary>
        /// Only the directory of reportOutputPath is used; the file name comes from the catalog,
        /// e.g. catalog C:\out\cat.xml with output D:\rep\x.html gives D:\rep\Report_cat.html.
        /// </summary>
        public static bool GenerateReportFromXML(string catalogPath, string reportOutputPath)
        {
            var strRptHtmlPath = string.Format("{0}\\Report_{1}.html", Path.GetDirectoryName(reportOutputPath),
                                               Path.GetFileNameWithoutExtension(catalogPath));

            return GenReport(catalogPath, strRptHtmlPath);
        }
        /// <summary>
        /// Places the report in the catalog's own folder, e.g. C:\out\cat.xml yields
        /// C:\out\Report_cat.html.
        /// </summary>
        public static bool GenerateReportFromXML(string catalogPath)
        {
            var strRptHtmlPath = string.Format("{0}\\Report_{1}.html", Path.GetDirectoryName(catalogPath),
                                               Path.GetFileNameWithoutExtension(catalogPath));

            return GenReport(catalogPath, strRptHtmlPath);
        }

        /// <summary>
        /// Returns false only for failures while loading the stylesheet or transforming; opening
        /// the catalog and creating the output file happen before the try, so their errors reach
        /// the caller as exceptions.
        /// </summary>
        private static bool GenReport(string catalogPath, string strRptHtmlPath)
        {

            bool ret = true;
            // CodeBase is a file URI (the assembly's own folder, not a shadow copy); its local path
            // gives the folder the stylesheet is copied to.
            var strXsltPath = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath),
                                           "Catalog2Html.xsl");

            // DTDs in the catalog are parsed, but with a null resolver no external entities or DTD
            // files are fetched.
            var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null };
            XPathDocument xPathDoc;
            using (var catalogReader = XmlReader.Create(catalogPath, readerSettings))
                xPathDoc = new XPathDocument(catalogReader);
            // Creating the writer creates or truncates the report file, so a failed transform can
            // leave a partial or empty HTML file behind.
            var xmlWriter = new XmlTextWriter(strRptHtmlPath, Encoding.UTF8);
            var xsltObj = new XslCompiledTransform();

            xmlWriter.Formatting = Formatting.Indented;
            try
            {
                xsltObj.Load(strXsltPath);
                // Emits an XML declaration at the head of the output before the transform writes
                // its result.
                xmlWriter.WriteStartDocument();
                xsltObj.Transform(xPathDoc, null, xmlWriter);
            }
            catch (Exception ex)
            {
                ret = false;
                RollingTrace.TraceError("Exception generating report: " + ex.Message);
            }
            finally
            {
                // The writer is closed in every case, so the report file handle is released even
                // after a failed transform.
                if (xmlWriter != null)
                    xmlWriter.Close();
            }

            return ret;
        }



        #endregion
    }
}
