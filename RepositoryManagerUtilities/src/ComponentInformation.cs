using System;
using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;

namespace RepositoryManager.Utilities
{
    /// <summary>
    /// What the component properties dialogs show beside the component itself: its OS family and
    /// the operating systems, platforms, devices and PCI IDs it supports, read through the
    /// controller by LoadComponentInfo.
    /// </summary>
    public class ComponentInformation
    {
        public ComponentInformation(IComponent component)
        {
            Component = component;
        }

        public IComponent Component { get; private set; }
        public string OS { get; private set; }
        public long Size { get { return Component.Size; } }
        public List<string> SupportedOSes { get; private set; }
        public List<string> SupportedPlatforms { get; private set; }
        public List<string> SupportedDevices { get; private set; }
        public List<string> PCIInformation { get; private set; }

        /// <summary>
        /// Returns false with the controller's message when a lookup fails. OS is "Windows",
        /// "Linux" or "Windows, Linux": every OS whose description lacks "windows" counts as Linux.
        /// </summary>
        public bool LoadComponentInfo(ref string strError)
        {
            IController controller = Utility.CreateController();
            List<IComponent> lstComponents = new List<IComponent>() { Component };
            List<IOperatingSystem> lstOSes = new List<IOperatingSystem>();
            List<IPlatform> lstPlatforms = new List<IPlatform>();
            List<IDevice> lstDevices = new List<IDevice>();
            foreach (IStatus status in new IStatus[] { controller.GetOSesForComponents(lstComponents, ref lstOSes),
                controller.GetSystemsForComponents(lstComponents, ref lstPlatforms), controller.GetDevicesForComponents(lstComponents, ref lstDevices) })
            {
                if (status.Status != eStatus.OK)
                {
                    strError = status.Message;
                    return false;
                }
            }
            SupportedOSes = new List<string>();
            List<string> lstFamilies = new List<string>();
            foreach (IOperatingSystem os in lstOSes)
            {
                SupportedOSes.Add(os.Description);
                string strFamily = os.Description.ToLower().Contains("windows") ? "Windows" : "Linux";
                if (!lstFamilies.Contains(strFamily))
                    lstFamilies.Add(strFamily);
            }
            lstFamilies.Sort();
            OS = String.Join(", ", lstFamilies.ToArray());
            SupportedPlatforms = lstPlatforms.ConvertAll(p => p.BrandName + " " + p.ModelName);
            SupportedDevices = lstDevices.ConvertAll(d => d.Name);
            PCIInformation = new List<string>();
            foreach (IDevice device in lstDevices)
                PCIInformation.AddRange(device.PCIInfo);
            return true;
        }
    }
}
