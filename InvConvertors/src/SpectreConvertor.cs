/*
 * Builds the same System/Device/Application XML as the file-based converter, but from in-memory
 * host and software objects. HostConvertor adds one System per host, using the ServiceTag as its
 * DeviceID. SWInventoryConvertor must run after it: it pairs each host with its software array by
 * list index and appends Device and Application children to that host's System. Both methods catch
 * any exception, log it and return false. Elements added before the failure stay in xroot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using RollingLog;
using InvCollectors.SpectreInventory;
using InvCollectors.SpectreUpdate;

namespace InvConvertors
{
    public static class SpectreConvertor
    {
        /// <summary>
        /// Each HostInfo entry must be an InventoryOverview. Any other type, or a SystemIDExt that
        /// cannot convert, ends the loop through the catch.
        /// </summary>
        public static bool HostConvertor(ArrayList HostInfo,
                                            ref XElement xroot)
        {
            try
            {
                foreach (InventoryOverview host in HostInfo)
                {
                    XElement system = new XElement("System");
                    // A host is kept when its InventoryStatus text is non-empty, and that raw text
                    // becomes InventoryTime without the date normalizing the file-based converter
                    // applies.
                    if (!string.IsNullOrEmpty(host.InventoryStatus.ToString()))
                    {
                        system.SetAttributeValue("DeviceID", host.ServiceTag);
                        system.SetAttributeValue("Name", host.HostName);
                        // Written as at least four upper-case hex digits, e.g. 1234 gives "04D2".
                        system.SetAttributeValue("systemID", string.Format("{0:X4}", Convert.ToUInt32(host.SystemIDExt)));
                        system.SetAttributeValue("Model", host.ModelName);
                        system.SetAttributeValue("InventoryTime", host.InventoryStatus.ToString());

                        xroot.Add(system);
                    }

                }
            }
            catch (Exception ex)
            {
                RollingTrace.TraceError("Spectre Host convertor exception: " + ex.Message);
                return false;
             }
            return true;
        }

        /// <summary>
        /// The two lists are parallel: entry i of each describes the same host. HostInfo needs at
        /// least as many entries as SoftwareIdentityList, or indexing throws and the method returns
        /// false.
        /// </summary>
        public static bool SWInventoryConvertor(ArrayList HostInfo, ArrayList SoftwareIdentityList, ref XElement xroot)
        {
            try 
            {
                for (int i = 0; i < SoftwareIdentityList.Count; i++)
                {
                    InventoryOverview host = (InventoryOverview)HostInfo[i];
                    SoftwareIdentity[] swiArray = (SoftwareIdentity[])SoftwareIdentityList[i];
                    XElement ome2Xml = null;
                    IEnumerable<XElement> Query;
                    
                    Query = from x in xroot.Elements()
                                where x.Attribute("DeviceID") != null ? x.Attribute("DeviceID").Value == host.ServiceTag : false
                                select x;

                    // A repeated ServiceTag stops all remaining hosts through the catch, whereas
                    // the file-based converter only skips such a row.
                    if (Query.Count() > 1)
                    {
                        throw new Exception("More than one instance of same system found in inventory XML");
                    }
                    
                    // When no System has the host's ServiceTag, ome2Xml is null and the null
                    // check below skips that host's software.
                    ome2Xml = Query.FirstOrDefault();

                    foreach (SoftwareIdentity swi in swiArray)
                    {
                        // Software entries without a version string produce no Device.
                        if (ome2Xml != null && !string.IsNullOrEmpty(swi.versionString))
                        {
                            XElement device = new XElement("Device");
                            //Add device fields
                            if (!string.IsNullOrEmpty(swi.componentID))
                                device.SetAttributeValue("componentID", swi.componentID);
                            if (!string.IsNullOrEmpty(swi.vendorID))
                                device.SetAttributeValue("vendorID", swi.vendorID);
                            if (!string.IsNullOrEmpty(swi.deviceID))
                                device.SetAttributeValue("deviceID", swi.deviceID);
                            if (!string.IsNullOrEmpty(swi.subDeviceID))
                                device.SetAttributeValue("subDeviceID", swi.subDeviceID);
                            if (!string.IsNullOrEmpty(swi.subVendorID))
                                device.SetAttributeValue("subVendorID", swi.subVendorID);
                            if (!string.IsNullOrEmpty(swi.elementName))
                                device.SetAttributeValue("display", swi.elementName);
                            //Add Application fields
                            XElement application = new XElement("Application");
                            if (!string.IsNullOrEmpty(swi.componentType))
                                application.SetAttributeValue("componentType", swi.componentType);
                            if (!string.IsNullOrEmpty(swi.versionString))
                                application.SetAttributeValue("version", swi.versionString);
                            if (!string.IsNullOrEmpty(swi.elementName))
                                application.SetAttributeValue("display", swi.elementName);


                            device.Add(application);
                            ome2Xml.Add(device);
                        }//if (ome2Xml != null)
                    }//foreach

                }//for
            
            }
            catch (Exception ex)
            {
                RollingTrace.TraceError("Exception in Spectre software inventory convertor: "+ex.Message);
                return false;
            }
            return true;
        }
    }
}
