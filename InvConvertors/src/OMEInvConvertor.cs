/*
 * Turns three comma-separated text exports into an XML inventory tree under xroot. Each method
 * reads the whole file and splits it into rows and fields with the shared pattern. It skips the
 * first row as a header and reads fields by position through an enum. DeviceConvertor must run
 * first, because it adds the System elements, keyed by a DeviceID attribute. SWInventoryConvertor
 * and OSInventoryConvertor then find that System by the row's first field and append Device or
 * OperatingSystem children to it.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.IO;
using RollingLog;

namespace InvConvertors
{
    #region public OMEInvConvertor class
    public static class OMEInvConvertor
    {
        #region Declarations

        /// <summary>
        /// Each match is one row starting at a line start, and each field becomes one capture of
        /// the Column group. A field that opens with a single or double quote runs to the next
        /// quote of either kind, so it may hold commas or line breaks but no quotes. Other fields
        /// run to the next comma or line break. The lookahead lets a field start at a line end only
        /// right after a comma, so "a,b," ends with an empty field while a blank line produces no
        /// match.
        /// </summary>
        const string pattern = @"
                  (?xm)
                    ^(                           
                        (?!(?<!,)(?:[\r\n]|$))      
                        (?([\x27\x22])              
                            (?:[\x27\x22])         
                            (?<Column>[^\x27\x22]*)
                            (?:[\x27\x22]) 
                        |                        
                            (?<Column>[^,\r\n]*)    
                        )                          
                    (?:,?)                       
                    )+ ";

        /// <summary>
        /// Field positions in a device row: each member's value is its index, so members must stay
        /// in file column order. The member count (21) is the minimum row width.
        /// </summary>
        private enum DeviceFields
        {
            DeviceId = 0,
            DeviceName,
            DeviceInstrumentationName,
            DeviceDNSName,
            DeviceType,
            DeviceGlobalStatus,
            PowerStatus,
            DeviceInventoryTime,
            DeviceStatusedTime,
            DeviceDiscoveredTime,
            DeviceProtocols,
            DevicePreferredProtocol,
            DeviceAssetTag,
            DeviceServiceTag,
            DeviceSystemId,
            DeviceSystemModelType,
            DeviceLocation,
            TorritixSystem,
            SubnetLastDiscoveredOn,
            SystemRevisionNumber,
            DeviceExpressServiceCode,
                

        }
        /// <summary>
        /// Field positions in a software row; the 12 members also set the minimum row width checked
        /// before attributes are read.
        /// </summary>
        private enum SoftwareInventoryFields
        {
            DeviceId = 0,
            ComponentId,
            InstanceId,
            HWDeviceId,
            HWVendorId,
            HWSubDeviceId,
            HWSubVendorId,
            SubComponentId,
            HWDescription,
            SoftwareType,
            SoftwareVersion,
            SoftwareDescription,
        }

        /// <summary>
        /// Field positions in an operating system row; a row needs at least these 7 fields.
        /// </summary>
        private enum OSInventoryFields
        {
            DeviceId = 0,
            OSVendor,
            OSMajorVersion,
            OSMinorVersion,
            OSSPMajorVersion,
            OSSPMinorVersion,
            OSArchitecture
        }
         #endregion

        #region Methods

        /// <summary>
        /// Appends one System element to xroot for each data row with a non-empty first field and a
        /// TorritixSystem field of exactly "1". A read failure, a short row or a bad system id
        /// throws out of the method, and System elements added before it stay in xroot.
        /// </summary>
        public static void DeviceConvertor(string strfilename, ref XElement xroot)
        {
            string sFile = File.ReadAllText(strfilename);

            var query = from Match header in Regex.Matches(sFile, pattern, RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace).Cast<Match>()
                        select new
                        {
                            Data = from c in header.Groups["Column"].Captures.Cast<Capture>()
                                   select c.Value
                        };

            int i = 0;
            foreach (var column in query)
            {
                // Row 0 is the header; i only serves to tell it from later rows.
                if (i != 0)
                {
                    string[] columns = column.Data.ToArray();
                    XElement system = new XElement("System");
                    // Rows with an empty first field are dropped before the width check, so they
                    // are ignored rather than rejected.
                    if (columns[(int)DeviceFields.DeviceId] != string.Empty)
                    {
                        // One short row with a device id aborts the whole file, not just that row.
                        if (columns.Length < Enum.GetValues(typeof(DeviceFields)).Length)
                        {
                            RollingTrace.TraceInformation("No. of device table columns returned = " + columns.Length);
                            throw new Exception("Invalid data received from OME");
                        }
                        
                        
                        if (columns[(int)DeviceFields.TorritixSystem] != string.Empty && columns[(int)DeviceFields.TorritixSystem] == "1")
                        {
                            system.SetAttributeValue("DeviceID", columns[(int)DeviceFields.DeviceId]);
                            if (columns[(int)DeviceFields.DeviceName] != string.Empty)
                                system.SetAttributeValue("Name", columns[(int)DeviceFields.DeviceName]);

                            // The decimal id becomes at least four upper-case hex digits, e.g.
                            // "1234" gives "04D2" and "70000" gives "11170". Non-numeric or
                            // negative text makes Convert.ToUInt32 throw.
                            if (columns[(int)DeviceFields.DeviceSystemId] != string.Empty)
                                system.SetAttributeValue("systemID", String.Format("{0:X4}", Convert.ToUInt32(columns[(int)DeviceFields.DeviceSystemId])));
                            if (columns[(int)DeviceFields.DeviceSystemModelType] != string.Empty)
                                system.SetAttributeValue("Model", columns[(int)DeviceFields.DeviceSystemModelType]);
                            
                           
                            // Gets an empty string when the value parses neither as a date nor as
                            // a number.
                            if (columns[(int)DeviceFields.DeviceInventoryTime] != string.Empty)
                                system.SetAttributeValue("InventoryTime", ConvertToDateTimeFormat(columns[(int)DeviceFields.DeviceInventoryTime]));

                            xroot.Add(system);
                        }
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// For each data row, appends a Device element with one Application child to the System
        /// whose DeviceID equals the row's first field. Rows for devices that DeviceConvertor did
        /// not add are dropped.
        /// </summary>
        public static void SWInventoryConvertor(string strfilename, ref XElement xroot)
        {
            string sFile = File.ReadAllText(strfilename);
            
                var query = from Match header in Regex.Matches(sFile, pattern, RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace).Cast<Match>()
                        select new
                        {
                            Data = from c in header.Groups["Column"].Captures.Cast<Capture>()
                                   select c.Value
                        };

            int i = 0;
            foreach (var column in query)
            {
                if (i != 0)
                {
                    string[] columns = column.Data.ToArray();
                    /* To map OME device to inventory xml*/
                    string deviceid = columns[(int)SoftwareInventoryFields.DeviceId];
                    XElement ome2Xml = null;
                    if (deviceid != string.Empty)
                    {
                        var Query = from x in xroot.Elements()
                                    where x.Attribute("DeviceID") != null ? x.Attribute("DeviceID").Value == deviceid : false
                                    select x;
                        // A device id matching no System, or several, only logs and skips the row.
                        // The continue also skips i++, which does not matter because i is only
                        // compared with zero once past the header.
                        if (Query.Count() == 0 || Query.Count() > 1)
                        {
                            RollingTrace.TraceWarning("Dropping inventory data due to incorrect device information in OME DB");
                            continue;
                        }
                        ome2Xml = Query.ElementAt(0);
                    }

                    if (ome2Xml != null) 
                    {
                        XElement device = new XElement("Device");
                        // This check runs only after a System matched, so a short row for an
                        // unknown device is dropped by the lookup instead of throwing.
                        if (columns.Length < Enum.GetValues(typeof(SoftwareInventoryFields)).Length)
                        {
                            throw new Exception("Invalid data received from OME");
                        }
                        if (columns[(int)SoftwareInventoryFields.ComponentId] != string.Empty)
                            device.SetAttributeValue("componentID", columns[(int)SoftwareInventoryFields.ComponentId]);
                        if (columns[(int)SoftwareInventoryFields.HWVendorId] != string.Empty)
                            device.SetAttributeValue("vendorID", columns[(int)SoftwareInventoryFields.HWVendorId]);
                        if (columns[(int)SoftwareInventoryFields.HWDeviceId] != string.Empty)
                            device.SetAttributeValue("deviceID", columns[(int)SoftwareInventoryFields.HWDeviceId]);
                        if (columns[(int)SoftwareInventoryFields.HWSubDeviceId] != string.Empty)
                            device.SetAttributeValue("subDeviceID", columns[(int)SoftwareInventoryFields.HWSubDeviceId]);
                        if (columns[(int)SoftwareInventoryFields.HWSubVendorId] != string.Empty)
                            device.SetAttributeValue("subVendorID", columns[(int)SoftwareInventoryFields.HWSubVendorId]);
                        // The InstanceId field is stored as the bus attribute. SoftwareDescription
                        // fills display on both the Device and its Application.
                        if (columns[(int)SoftwareInventoryFields.InstanceId] != string.Empty)
                            device.SetAttributeValue("bus", columns[(int)SoftwareInventoryFields.InstanceId]);
                        if (columns[(int)SoftwareInventoryFields.SoftwareDescription] != string.Empty)
                            device.SetAttributeValue("display", columns[(int)SoftwareInventoryFields.SoftwareDescription]);

                        XElement application = new XElement("Application");
                        if (columns[(int)SoftwareInventoryFields.SoftwareType] != string.Empty)
                            application.SetAttributeValue("componentType", columns[(int)SoftwareInventoryFields.SoftwareType]);
                        if (columns[(int)SoftwareInventoryFields.SoftwareVersion] != string.Empty)
                            application.SetAttributeValue("version", columns[(int)SoftwareInventoryFields.SoftwareVersion]);
                        if (columns[(int)SoftwareInventoryFields.SoftwareDescription] != string.Empty)
                            application.SetAttributeValue("display", columns[(int)SoftwareInventoryFields.SoftwareDescription]);

                        device.Add(application);
                        ome2Xml.Add(device);
                    }//if (ome2Xml != null)
                }
                i++;
            }
        }

        /// <summary>
        /// Appends one OperatingSystem element per data row to the matching System, so several rows
        /// for one device give several children. Here the width check comes before the lookup, so
        /// any short data row throws.
        /// </summary>
        public static void OSInventoryConvertor(string strfilename, ref XElement xroot)
        {
            string sFile = File.ReadAllText(strfilename);
            var query = from Match header in Regex.Matches(sFile, pattern, RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace).Cast<Match>()
                        select new
                        {
                            Data = from c in header.Groups["Column"].Captures.Cast<Capture>()
                                   select c.Value
                        };

            string[] columns;
            int i = 0;
            foreach (var column in query)
            {
                if (i != 0)
                {
                    columns = column.Data.ToArray();
                    if (columns.Length < Enum.GetValues(typeof(OSInventoryFields)).Length)
                    {
                        throw new Exception("Invalid data received from OME");
                    }

                    /* To map OME device to inventory xml */
                    string deviceid = columns[(int)OSInventoryFields.DeviceId];
                    XElement ome2Xml = null;
                    if (deviceid != string.Empty)
                    {
                        var Query = from x in xroot.Elements()
                                    where x.Attribute("DeviceID") != null ? x.Attribute("DeviceID").Value == deviceid : false
                                    select x;
                        // When the id repeats, the last matching System is used. When none
                        // matches, the result is null and the row is skipped without a log entry.
                        ome2Xml = Query.LastOrDefault();
                    }

                    if (ome2Xml != null) 
                    {
                        XElement osElement = new XElement("OperatingSystem");
                        if (columns[(int)OSInventoryFields.OSVendor] != string.Empty)
                            osElement.SetAttributeValue("osVendor", columns[(int)OSInventoryFields.OSVendor]);
                        if (columns[(int)OSInventoryFields.OSArchitecture] != string.Empty)
                            osElement.SetAttributeValue("osArch", columns[(int)OSInventoryFields.OSArchitecture]);
                        if (columns[(int)OSInventoryFields.OSMajorVersion] != string.Empty)
                            osElement.SetAttributeValue("majorVersion", columns[(int)OSInventoryFields.OSMajorVersion]);
                        if (columns[(int)OSInventoryFields.OSMinorVersion] != string.Empty)
                            osElement.SetAttributeValue("minorVersion", columns[(int)OSInventoryFields.OSMinorVersion]);
                        if (columns[(int)OSInventoryFields.OSSPMajorVersion] != string.Empty)
                            osElement.SetAttributeValue("spMajorVersion", columns[(int)OSInventoryFields.OSSPMajorVersion]);
                        if (columns[(int)OSInventoryFields.OSSPMinorVersion] != string.Empty)
                            osElement.SetAttributeValue("spMinorVersion", columns[(int)OSInventoryFields.OSSPMinorVersion]);

                        ome2Xml.Add(osElement);
                    }//if (ome2Xml != null) 
                }
                i++;
            }
        }

        /// <summary>
        /// Returns DateTime.ToString() text in the current culture. Text that DateTime.TryParse
        /// accepts is reformatted directly. Otherwise an integer is taken as seconds after
        /// 1970-01-01 00:00 and shifted one hour later. Anything else yields an empty string.
        /// </summary>
        private static string ConvertToDateTimeFormat(String strDateString)
        {
            DateTime dateValue;
            // Parsing follows the machine's culture, so ambiguous day/month text depends on its
            // settings.
            if (DateTime.TryParse(strDateString, out dateValue))
            {
                return dateValue.ToString();
            }

            long lDateString;
            if (Int64.TryParse(strDateString, out lDateString))
            {
                // The epoch is marked Local and no time zone conversion happens; "3600" gives
                // 02:00 on 1970-01-01 (one hour of seconds plus the added hour). Values beyond the
                // DateTime range make AddSeconds throw.
                DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local);
                dt = dt.AddSeconds(Convert.ToDouble(lDateString));
                return dt.AddHours(1).ToString();
            }
            return string.Empty;
        }
        #endregion  
    }
    #endregion
}
