using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Web.UI;
using System.Web;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;

namespace RepositoryController.Commands
{
    /// <summary>
    /// Generates a simplified HTML readme
    ///  Document Format
    ///     List of Devices:                            Lists all devices that are in the bundle
    ///         <Device 1 Name>
    ///         <Device 2 Name>
    ///         <Device 3 Name>
    ///         <Device 4 Name>
    ///         <Device 5 Name>
    ///         
    ///     List of Platforms:                          Lists all Platforms that are in the bundle
    ///         <Brand Name> : <Model Name>
    ///         <Brand Name> : <Model Name>
    ///         
    ///     List of Operating Systems:                  Lists all OS's that are in the bundle
    ///         <OS 1 Description>
    ///         <OS 2 Description>
    ///         <OS 3 Description>
    ///         
    ///     Bundle Name 1 : Torritix PowerEdge R610:        Bundle Name followed by platform that it contains
    ///     Devices Information | Driver DUP | Firmware DUP. Each device and it's driver and firmware DUP if it contains one.
    ///         <Device 1 Name>     Y       Y
    ///         <Device 2 Name>     Y       N
    ///         <Device 3 Name>     Y       N
    ///         <Device 4 Name>     N       Y
    ///         <Device 5 Name>     N       N
    ///         
    ///         ****Repeated for all possible bundles***
    /// </summary>
    public class BRIVOVOReadme : ICommand
    {
        /// <summary>
        /// Stays null when the repository constructors are used; the Print methods then report an
        /// error or write no rows, since only the bundle-list constructors fill m_lstBundles.
        /// </summary>
        private IRepository m_Repository;
        private string m_strOutFile;
        private List<IBundle> m_lstBundles;
        /// <summary>
        /// Default header text, replaced when a constructor takes strCustomHeaderText.
        /// </summary>
        private string m_strHeaderText = "Summarized Information of the Devices, OS, and Platforms in your repository. Please examine repository in Torritix Repository Manager for more information.";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="repository">IRepository where the catalog is stored</param>
        /// <param name="strOutFile">File path to store HTML Readme</param>
        public BRIVOVOReadme(IRepository repository, string strOutFile)
        {
            // This constructor leaves m_lstBundles null, so PrintDevices and PrintSystems return
            // Error and the readme carries only the document header.
            m_Repository = repository;
            m_strOutFile = strOutFile;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="repository">IRepository where the catalog is stored</param>
        /// <param name="strOutFile">File path to store HTML Readme</param>
        /// <param name="strCustomHeaderText">Custom header text that that will be placed at the top of the html</param>
        public BRIVOVOReadme(IRepository repository, string strOutFile, string strCustomHeaderText)
        {
            m_Repository = repository;
            m_strOutFile = strOutFile;
            m_strHeaderText = strCustomHeaderText;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="lstBundles">List of bundles </param>
        /// <param name="strOutFile">File path to store HTML Readme</param>
        public BRIVOVOReadme(List<IBundle> lstBundles, string strOutFile, string strCustomHeaderText)
        {
            // m_Repository stays null here; the Print methods take it as a parameter but read only
            // m_lstBundles.
            m_strOutFile = strOutFile;
            m_strHeaderText = strCustomHeaderText;
            m_lstBundles = lstBundles;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bundle">Bundle object</param>
        /// <param name="strOutFile">File path to store HTML Readme</param>
        public BRIVOVOReadme(IBundle bundle, string strOutFile, string strCustomHeaderText)
        {
            m_strOutFile = strOutFile;
            m_strHeaderText = strCustomHeaderText;
            // A single bundle is wrapped in a one-item list so every Print method can treat both
            // bundle constructors alike.
            m_lstBundles = new List<IBundle>();
            m_lstBundles.Add(bundle);
        }

        /// <summary>
        /// Executes the PDKreadme command
        /// </summary>
        /// <returns>IStatus to verify successful creation of HTML Document</returns>
        public IStatus Execute()
        {
            // Each Print call overwrites result, so only the status of PrintBundle decides the
            // outcome below.
            IStatus result=null;
            using (HtmlTextWriter htmlWriter = new HtmlTextWriter(new StringWriter()))
            {               
                //Document Header
                DocumentHeader(htmlWriter);

                // List of Devices
                result = PrintDevices(htmlWriter, m_Repository);

                //List of platforms
                result = PrintSystems(htmlWriter, m_Repository);

                //List of Operating Systems
                result = PrintOS(htmlWriter, m_Repository);

                //List of devices and drivers/firmware for each bundle.
                result = PrintBundle(htmlWriter, m_Repository);
                
                // The file is written before the status check, so a partial document is still
                // saved when a step reports an error.
                SaveDocument(m_strOutFile, (StringWriter)htmlWriter.InnerWriter);

		        // PrintBundle always returns Ok, so this branch decides Ok even when earlier steps
		        // failed.
		        if (result.Status == eStatus.Ok)
		        {
		            return new CommandStatus(eStatus.Ok);
		        }
		
		        return new CommandStatus(eStatus.Error, "The HTML Document Generation failed");
            }
        }

        /// <summary>
        /// Prints the list of devices that are in the catalog
        /// </summary>
        /// <param name="writer"> HtmlTextWriter</param>
        /// <param name="repository">IRepository</param>
        /// <returns></returns>
        public IStatus PrintDevices(HtmlTextWriter writer, IRepository repository)
        {
            // Collects the components of every bundle so that a component shared by two bundles is
            // listed once after Distinct.
            List<IComponent> lstTotalSystems = new List<IComponent>();

            if (m_lstBundles == null)
            {
                return new CommandStatus(eStatus.Error, "No bundles available");
            }

            foreach (IBundle tbundle in m_lstBundles)
            {
                // The cast to Bundle means every item in m_lstBundles must be the concrete Bundle
                // class, or an InvalidCastException is thrown.
                lstTotalSystems.AddRange(((Bundle)tbundle).Components);
            }

            // Distinct uses the default equality of the component objects, so only the same
            // instance, or objects whose Equals says so, are merged.
            lstTotalSystems = lstTotalSystems.Distinct().ToList();

            TableStart(writer, "List of Devices");
            foreach (IComponent tComponent in lstTotalSystems)
            {
                // Null entries in a bundle's component list are skipped rather than rejected.
                if (tComponent == null)
                {
                    continue;
                }
                // A device used by two different components is printed once for each of them,
                // because only components are de-duplicated.
                foreach (IDevice tDevice in ((Component)tComponent).Devices)
                {
                    RowStart(writer);
                    WriteColumn(writer, tDevice.Name.ToString());
                    RowEnd(writer);
                }
            }
            TableEnd(writer);
            BreakTag(writer);
            
            return new CommandStatus(eStatus.Ok);
        }

        /// <summary>
        /// Prints the list of systems that are in the catalog
        /// </summary>
        /// <param name="writer"> HtmlTextWriter</param>
        /// <param name="repository">IRepository</param>
        /// <returns></returns>
        public IStatus PrintSystems(HtmlTextWriter writer, IRepository repository)
        {
            List<IComponent> lstTotalSystems = new List<IComponent>();
            List<IPlatform> lstTempSys = new List<IPlatform>();
            List<IPlatform> lstBundlePlatform = new List<IPlatform>();

            if (m_lstBundles == null)
            {
                return new CommandStatus(eStatus.Error, "No bundles available");
            }

            foreach (IBundle tbundle in m_lstBundles)
            {
                // Platforms come from two sources, the bundle itself and each of its components,
                // and are merged below.
                lstBundlePlatform.AddRange(((Bundle)tbundle).Platforms);
                lstTotalSystems.AddRange(((Bundle)tbundle).Components);
            }

            lstBundlePlatform = lstBundlePlatform.Distinct().ToList();

            lstTotalSystems = lstTotalSystems.Distinct().ToList();

            foreach (IComponent tComponent in lstTotalSystems)
            {
                if (tComponent == null)
                {
                    continue;
                }
                // Null components are skipped here too; their platforms are simply left out.
                lstTempSys.AddRange(((Component)tComponent).Platforms);
            }

            lstTempSys = lstTempSys.Distinct().ToList();

            if (lstBundlePlatform != null)
            {
                foreach (IPlatform platform in lstBundlePlatform)
                {
                    // Contains uses the same default equality as Distinct, so a platform already
                    // taken from a component is not added again from the bundle.
                    if (!lstTempSys.Contains(platform))
                    {
                        lstTempSys.Add(platform);
                    }
                }
            }
            
            TableStart(writer, "List of Platforms");
            foreach (IPlatform platform in lstTempSys)
            {
                if (lstTempSys.Count != 0)
                {
                    RowStart(writer);
                    WriteColumn(writer, platform.BrandName + " : " + platform.ModelName);
                    RowEnd(writer);
                }
            }
            TableEnd(writer);
            BreakTag(writer);
           
            return new CommandStatus(eStatus.Ok);
        }

        /// <summary>
        /// Prints the list of operating systems that are in the catalog
        /// </summary>
        /// <param name="writer"> HtmlTextWriter</param>
        /// <param name="repository">IRepository</param>
        /// <returns></returns>
        public IStatus PrintOS(HtmlTextWriter writer, IRepository repository)
        {
            IStatus status;

            List<IComponent> lstTotalSystems = new List<IComponent>();
            List<IOperatingSystem> lstOS = new List<IOperatingSystem>();
            List<IOperatingSystem> lstBundleOS = new List<IOperatingSystem>();

            if (m_lstBundles == null)
            {
                return new CommandStatus(eStatus.Error, "No bundles available");
            }

            // The constructor replaces lstBundleOS with a new list through the ref parameter, and
            // Execute fills that list.
            ICommand cmdGetOSesForBundles = new GetOSesForBundles(m_lstBundles, ref lstBundleOS);
            status = CommandUtilities.RunCommand(cmdGetOSesForBundles, "", "");

            // m_lstBundles was checked for null above, so this loop only runs when bundles exist.
            foreach (IBundle tbundle in m_lstBundles)
            {
                lstTotalSystems.AddRange(((Bundle)tbundle).Components);
            }

            lstTotalSystems = lstTotalSystems.Distinct().ToList();

            //Write into report
            {
                // Operating systems found on the components are merged with those listed on the
                // bundles, with bundle entries added only when not already present.
                ICommand operatingSystemCommand = new GetOperatingSystems(lstTotalSystems, ref lstOS);
                status = CommandUtilities.RunCommand(operatingSystemCommand, "", "");
                if (lstBundleOS != null)
                {
                    foreach (IOperatingSystem theBundleOS in lstBundleOS)
                    {
                        if (!lstOS.Contains(theBundleOS))
                        {
                            lstOS.Add(theBundleOS);
                        }
                    }
                }                

                TableStart(writer, "List of Operating Systems");
                if (lstOS != null)
                {
                    foreach (IOperatingSystem os in lstOS)
                    {
                        if (lstOS.Count != 0)
                        {
                            RowStart(writer);
                            WriteColumn(writer, os.Description.ToString());
                            RowEnd(writer);
                        }
                    }
                    
                }
                TableEnd(writer);
                BreakTag(writer);
                // Returns the status of the component query only; the status of the bundle OS
                // query above is overwritten.
                return status;
            }
        }

        /// <summary>
        /// Prints the devices and their driver/firmware under a given bundle.
        /// </summary>
        /// <param name="writer"> HtmlTextWriter</param>
        /// <param name="repository">IRepository</param>
        /// <returns></returns>
        public IStatus PrintBundle(HtmlTextWriter writer, IRepository repository)
        {
            List<IDevice> lstDevices = new List<IDevice>();
            List<IOperatingSystem> lstOS = new List<IOperatingSystem>();
            List<IPlatform> lstPlatforms = new List<IPlatform>();
            List<IComponent> lstBundleComponents = new List<IComponent>();
            // The lists declared above are replaced by the ref commands on each pass, so every
            // bundle gets its own platforms and operating systems.
            string strPlatformName = null;

            if (m_lstBundles != null)
            {
                //Creating new tables and contents for each bundle
                foreach (IBundle bundle in m_lstBundles)
                {
                    // Each bundle is wrapped in a one-item list because the platform and OS
                    // commands take a list and return results for the whole list.
                    List<IBundle> lstTempBundles = new List<IBundle>();
                    lstTempBundles.Add(bundle);
                    //Populates the lstXX objects to be used to obtain platform/OS
                    ICommand cmdGetPlatfromsForBundles = new GetPlatformsForBundles(lstTempBundles, ref lstPlatforms);
                    CommandUtilities.RunCommand(cmdGetPlatfromsForBundles, "", "");

                    ICommand cmdGetOSesForBundles = new GetOSesForBundles(lstTempBundles, ref lstOS);
                    CommandUtilities.RunCommand(cmdGetOSesForBundles, "", "");
 
                    //Obtains bundle components for all devices of a specific bundle
                    lstBundleComponents = ((Bundle)bundle).Components.ToList();

                    //Obtains the platform name for the Title of the table
                    strPlatformName = GetPlatformName(lstTempBundles, lstPlatforms, lstOS);

                    //Adds table header
                    PrintHeader(writer, strPlatformName);

                    // For every component, DrvrFmwrPrint checks its devices against all components
                    // of the bundle, so a driver in one component and firmware in another both
                    // show as Y.
                    if (lstBundleComponents != null)
                    {
                        foreach (Component components in lstBundleComponents)
                        {
                            List<IComponent> tempComponentList = new List<IComponent>();
                            tempComponentList.Add(components);

                            //Obtains all the devices in the bundle components.
                            lstDevices = ((Component)components).Devices.ToList();

                            //Do comparisons between the devices found and the bundle components available to see what is available
                            DrvrFmwrPrint(lstDevices, lstBundleComponents, writer);

                        }
                    }

                    // Closes the table that PrintHeader opened for this bundle.
                    TableEnd(writer);
                    BreakTag(writer);

               }
            }

            return new CommandStatus(eStatus.Ok);
        }

        /// <summary>
        /// Outputs formatted list of devices name and whether driver/firmware are available
        /// </summary>
        /// <param name="writer"> HtmlTextWriter</param>
        /// <param name="strDeviceName">Device Name</param>
        /// <param name="strDrvr">"Y" or "N" depending on driver availability in bundle</param>
        /// <param name="strFmwr">"Y" or "N" depending on firmware availability in bundle</param>
        private void OutputDevicesList(HtmlTextWriter writer, string strDeviceName, string strDrvr, string strFmwr)
        { 	    
            RowStart(writer);
    		
            WriteColumn(writer, strDeviceName);
            WriteColumn(writer, strDrvr);
            WriteColumn(writer, strFmwr);
    		
            RowEnd(writer);
    		
        }

        /// <summary>
        /// Prints the header of the table to be inserted into the html. (Devices | Driver DUP | Firmware DUP)
        /// </summary>
        /// <param name="writer"> HtmlTextWriter</param>
        /// <param name="strBundleName"></param>
        private void PrintHeader(HtmlTextWriter writer, string strBundleName)
        {

            //Title of the Table
            TableStart(writer, strBundleName);
		
		    //Complete Table should be like...
		    // <Bundle_Name> : <Platform_Name>                                <-- Handled by function one upper
		    // Device Name | Driver DUP | Firmware DUP                        <-- Handled by this function
		    // <Device Name>    Y           Y
            // <Device Name>    Y           N
            RowStart(writer);
            // Three header cells, matching the colspan of 3 that TableStart sets on the title.
            WriteColumnHeader(writer, "Device Information");
            WriteColumnHeader(writer, "Driver DUP");
            WriteColumnHeader(writer, "Firmware DUP");
		    RowEnd(writer);
        }

        /// <summary>
        /// Generates platform name to be inserted in the readme.
        /// </summary>
        /// <param name="lstTempBundles"></param>
        /// <param name="lstBundlePlatform"></param>
        /// <param name="lstOS"></param>
        /// <returns></returns>
        private string GetPlatformName(List<IBundle> lstTempBundles, List<IPlatform> lstBundlePlatform, List<IOperatingSystem> lstOS)
        {
            // Result forms: "Bundle : Brand : Model" when there is a platform, with " : OS1 and
            // OS2" added when there are operating systems, or the bundle description alone when
            // there is no platform.
            string strPlatformName = null; 
            int i = 0;
            if (lstBundlePlatform.Count != 0)
            { 
                if (lstOS.Count != 0)
                {
                    i = 0;
                    foreach (IOperatingSystem os in lstOS)
                    {
                        if (i == 0)
                        {
                            // Only the first platform is named; further platforms of the same
                            // bundle are not shown in the title.
                            strPlatformName = lstTempBundles[0].Description.ToString() + " : " + lstBundlePlatform[0].BrandName + " : " + lstBundlePlatform[0].ModelName + " : " + os.Description.ToString();
                        }
                        else
                        {
                            // For example, OS descriptions A and B give "... : A and B".
                            strPlatformName = strPlatformName + " and " + os.Description.ToString();
                        }
                        i++;
                    }
                }
                else
                {
                    strPlatformName = lstTempBundles[0].Description.ToString() + " : " + lstBundlePlatform[0].BrandName + " : " + lstBundlePlatform[0].ModelName;
                }
            }
            else
            {
                strPlatformName = lstTempBundles[0].Description.ToString();
            }
            return strPlatformName;
            
        }

        /// <summary>
        /// Checks for driver/firmware for devices in a given bundle.
        /// </summary>
        /// <param name="lstDevices"></param>
        /// <param name="lstBundleComponents"></param>
        /// <param name="writer"></param>
        private void DrvrFmwrPrint(List<IDevice> lstDevices, List<IComponent> lstBundleComponents, HtmlTextWriter writer)
        {
            List<IComponent> lstDrvrResult = null;
            List<IComponent> lstFmwrResult = null;

            ISearch search = null;

            String tempdevicename = null;
            String strDrvrAvailable = "N";
            String strFmwrAvailable = "N";
            
            // One controller serves all devices in the list, and a new search object is made for
            // each query.
            IController controller = RepositoryControllerFactory.CreateController();
            foreach (IDevice device in lstDevices)
            {
                tempdevicename = device.Name.ToString();


                controller.CreateSearch(ref search);
                if (search != null)
                {
                    search.Criteria[eSearchCriteria.TypeDescription] = "Driver";
                    search.Criteria[eSearchCriteria.DeviceId] = device.ID.ToString();
                    // SearchComponentsForComponents fills lstDrvrResult through ref; the Count
                    // read below throws if it is left null.
                    controller.SearchComponentsForComponents(search, lstBundleComponents, ref lstDrvrResult);

                    if (lstDrvrResult.Count != 0)
                    {
                        strDrvrAvailable = "Y";
                    }

                    // The driver search is discarded so that the firmware criteria start from a
                    // new search rather than the driver criteria.
                    search = null;

                    controller.CreateSearch(ref search);
                    search.Criteria[eSearchCriteria.TypeDescription] = "Firmware";
                    search.Criteria[eSearchCriteria.DeviceId] = device.ID.ToString();
                    controller.SearchComponentsForComponents(search, lstBundleComponents, ref lstFmwrResult);
                    if (lstFmwrResult != null)
                    {
                        if (lstFmwrResult.Count != 0)
                        {
                            strFmwrAvailable = "Y";
                        }
                    }
                }

                //Output Device/Driver/Firmware Status
                OutputDevicesList(writer, tempdevicename, strDrvrAvailable, strFmwrAvailable);
                // Flags are reset for each device, so a Y never carries over to the next device.
                strDrvrAvailable = "N";
                strFmwrAvailable = "N";
            }
        }

        /// <summary>
        /// Generates the document header
        /// </summary>
        /// <param name="writer">HtmlTextWriter</param>
        private void DocumentHeader(HtmlTextWriter writer)
        {
            //Create HTML Page Title
            writer.RenderBeginTag(HtmlTextWriterTag.Title);
            //The Title that gets displayed in the browsers
            string strTitle = " Torritix Repository Systems and supported Devices Report";
            writer.Write(strTitle);
            //End Title
            writer.RenderEndTag();

            //Html Body Header
            writer.AddStyleAttribute(HtmlTextWriterStyle.Color, "blue");
            // The label is left open until after the Br tag so the line break sits inside the blue
            // header.
            writer.RenderBeginTag("label");
            string strBodyHeader = m_strHeaderText;
            writer.Write(strBodyHeader);
            writer.RenderBeginTag(HtmlTextWriterTag.Br);
            writer.RenderEndTag();
            writer.RenderEndTag();            
        }

        /// <summary>
        /// Saves the document
        /// </summary>
        /// <param name="strOutFile">Full File path to saved out document</param>
        /// <param name="stringWriter">StringWriter which can be saved to file</param>
        private void SaveDocument(string strOutFile, StringWriter stringWriter)
        {
            // StreamWriter overwrites an existing file; if Write throws, the file is not closed,
            // because there is no using block.
            StreamWriter outfile = new StreamWriter(strOutFile);
            string strBody = stringWriter.ToString();
            outfile.Write(strBody);
            outfile.Close();
        }

        /// <summary>
        /// Writes a column header that goes in the table
        /// </summary>
        /// <param name="writer"> HtmlTextWriter</param>
        /// <param name="strColumnText">Column Header text to be written </param>
        private void WriteColumnHeader(HtmlTextWriter writer, string strColumnText)
        {
            //Creating the column header
            writer.RenderBeginTag(HtmlTextWriterTag.Font);
            {
                // The style must be added before RenderBeginTag so that HtmlTextWriter attaches it
                // to the Th tag rather than the Font tag.
                writer.AddStyleAttribute(HtmlTextWriterStyle.Color, "blue");
                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                {
                    writer.Write(strColumnText);
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
        }

        /// <summary>
        /// Write a column that can go in the HTML Document    
        /// </summary>
        /// <param name="writer">HtmlTextWriter</param>
        /// <param name="strColumnText">Column Text to be inserted </param>
        private void WriteColumn(HtmlTextWriter writer, string strColumnText)
        {
            // Only the exact values "Y" and "N" are centred, so a device actually named "Y" or "N"
            // is centred as well.
            if (strColumnText.Equals("N") || strColumnText.Equals("Y"))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Align, "Center");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.Write(HttpUtility.HtmlEncode(strColumnText));
            writer.RenderEndTag();
        }

        /// <summary>
        /// Creates a new row to start inserting information into
        /// </summary>
        /// <param name="writer"> HtmlTextWriter</param>
        private void RowStart(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
        }

        /// <summary>
        /// End of the row indicator
        /// </summary>
        /// <param name="writer">HtmlTextWriter</param>
        private void RowEnd(HtmlTextWriter writer)
        {
            writer.RenderEndTag();
            // The newline after each row only keeps the HTML source readable; it has no effect on
            // the rendered table.
            writer.WriteLine();
        }

        /// <summary>
        /// Creates a new table with a title, this function needs to be ran before the RowStart(writer);
        /// </summary>
        /// <param name="writer"> HtmlTextWriter</param>
        /// <param name="strTableTitle">Name to be placed at the top of the table</param>
        private void TableStart(HtmlTextWriter writer, string strTableTitle)
        {
            // Attributes apply to the next RenderBeginTag, so they must be set before the Table
            // tag.
            writer.AddAttribute(HtmlTextWriterAttribute.Border, "3");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "3");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            RowStart(writer);
            writer.RenderBeginTag(HtmlTextWriterTag.Font);
            writer.AddStyleAttribute(HtmlTextWriterStyle.Color, "red");
            // The title spans three columns to fit the widest table, the bundle device table.
            writer.AddAttribute(HtmlTextWriterAttribute.Colspan, "3");
            writer.RenderBeginTag(HtmlTextWriterTag.Th);
            writer.Write(strTableTitle);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.WriteLine();
            // The table is still open on return; the caller must add its rows and then call
            // TableEnd.
            RowEnd(writer);
        }

        /// <summary>
        /// Ends the table
        /// </summary>
        /// <param name="writer"> HtmlTextWriter</param>
        private void TableEnd(HtmlTextWriter writer)
        {
            writer.RenderEndTag();
            writer.WriteLine();
        }

        /// <summary>
        /// Creates a break tag to split the tables. 
        /// </summary>
        /// <param name="writer"> HtmlTextWriter</param>
        private void BreakTag(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Br);
            writer.RenderEndTag();
        }
    }
}
