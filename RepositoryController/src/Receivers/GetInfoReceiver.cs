/*
 * Collects operating systems, platforms, devices and bundles from lists of components or bundles,
 * plus inventory collector entries from a repository, and keeps each result in a field for the
 * caller to read afterwards. Each Exec method builds a fresh list, drops duplicates in order of
 * first appearance, stores the list (replacing any earlier one) and returns a CommandStatus. The
 * component-based OS, platform and device methods catch exceptions and report Failure with the
 * message. The bundle, inventory and bundles-for-components methods have no handler, so a failed
 * cast propagates and the matching field keeps its previous value.
 */
namespace RepositoryController.Receivers
{
    using Interfaces.Applications.Objects;
    using global::RepositoryController.Objects;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Callers run an Exec method first and then read the matching ResultList property; the methods
    /// share no state beyond these fields.
    /// </summary>
    public class GetInfoReceiver
    {
        /// <summary>
        /// Result operating system list
        /// </summary>
        private List<IOperatingSystem> resultListOS;

        /// <summary>
        /// Result platform list
        /// </summary>
        private List<IPlatform> resultListPlatforms;

        /// <summary>
        /// Result device list
        /// </summary>
        private List<IDevice> resultListDevices;

        /// <summary>
        /// Result list of InvComp's
        /// </summary>
        List<IInventoryComponent> resultListInvComp;

        private List<IBundle> resultListBundles;

        /// <summary>
        /// Each ResultList property returns null until its Exec method has run once, because the
        /// fields start unset.
        /// </summary>
        public List<IOperatingSystem> ResultListOS
        {
            get
            {
                return resultListOS;
            }
        }

        public List<IPlatform> ResultListPlatforms
        {
            get
            {
                return resultListPlatforms;
            }
        }

        public List<IDevice> ResultListDevices
        {
            get
            {
                return resultListDevices;
            }
        }

        public List<IInventoryComponent> ResultListInvComp
        {
            get
            {
                return resultListInvComp;
            }
        }

        public List<IBundle> ResultListBundles 
        {
            get
            {
                return resultListBundles;
            }
        }

        /// <summary>
        /// Gathers the distinct operating systems listed by the given bundles. It always reports
        /// Success, because a failure throws instead of returning a status.
        /// </summary>
        public IStatus GetOSesForBundlesExec(List<IBundle> m_lstBundles)
        {
            var foundOSes = new List<IOperatingSystem>();
            Bundle bundle;
            foreach (IBundle ibundle in m_lstBundles)
            {
                // A hard cast: an IBundle that is not a Bundle throws InvalidCastException out of
                // this method.
                bundle = (Bundle)ibundle;
                foreach (var os in bundle.OperatingSystems)
                {
                    // Contains uses the elements' equality, so if two bundles both list the same
                    // OS, it is added once, at the position where it first appeared.
                    if (!foundOSes.Contains(os))
                    {
                        foundOSes.Add(os);
                    }
                }
            }

            resultListOS = foundOSes;
            return new CommandStatus(eStatus.Success);
        }

        public IStatus GetOperatingSystemsExec(List<IComponent> m_lstComponents)
        {
            IStatus status;
            var foundOSes = new List<IOperatingSystem>();

            // If the helper throws, AddRange never runs, so the stored result is an empty list
            // rather than null or a partial list.
            try
            {
                foundOSes.AddRange(GetOSesFromComponents(m_lstComponents));
                status = new CommandStatus(eStatus.Success);
            }
            catch (Exception e)
            {
                status = new CommandStatus(eStatus.Failure, e.Message);
            }

            resultListOS = foundOSes;
            return status;
        }
        private static List<IOperatingSystem> GetOSesFromComponents(List<IComponent> lstComponents)
        {
            var returnList = new List<IOperatingSystem>();
            foreach (IComponent lstComponent in lstComponents)
            {
                // Entries that are not a Component (or are null) are skipped silently rather than
                // causing a failure.
                var component = lstComponent as Component;
                if (component != null)
                {
                    foreach (var os in component.OperatingSystems)
                    {
                        if (!returnList.Contains(os))
                        {
                            returnList.Add(os);
                        }
                    }
                }
            }
            return returnList;
        }

        public IStatus GetPlatformsExec(List<IComponent> m_lstComponents)
        {
            IStatus status;

            var foundPlatforms = new List<IPlatform>();

            try
            {
                // As with operating systems, a failure stores an empty platform list alongside the
                // Failure status.
                foundPlatforms.AddRange(GetPlatformsFromComponentList(m_lstComponents));

                status = new CommandStatus(eStatus.Success);
            }
            catch (Exception e)
            {
                status = new CommandStatus(eStatus.Failure, e.Message);
            }

            resultListPlatforms = foundPlatforms;
            return status;
        }
        private static List<IPlatform> GetPlatformsFromComponentList(List<IComponent> lstComponents)
        {
            var returnList = new List<IPlatform>();
            foreach (IComponent lstComponent in lstComponents)
            {
                var component = lstComponent as Component;
                if (component != null)
                {
                    // The foreach casts each element to Platform, so a platform of another
                    // IPlatform type throws, and GetPlatformsExec turns that into Failure.
                    foreach (Platform platform in component.Platforms)
                    {
                        if (!returnList.Contains(platform))
                        {
                            returnList.Add(platform);
                        }
                    }
                }
            }
            return returnList;
        }
        /// <summary>
        /// Distinct platforms of the given bundles, merged in bundle order. Unlike
        /// GetPlatformsExec, this has no try block.
        /// </summary>
        public IStatus GetPlatformsForBundlesExec(List<IBundle> m_lstBundles)
        {
            var foundPlatforms = new List<IPlatform>();

            Bundle bundle;
            foreach (IBundle ibundle in m_lstBundles)
            {
                bundle = (Bundle)ibundle;
                foreach (var platform in bundle.Platforms)
                {
                    if (!foundPlatforms.Contains(platform))
                    {
                        foundPlatforms.Add(platform);
                    }
                }
            }

            resultListPlatforms = foundPlatforms;
            return new CommandStatus(eStatus.Success);
        }

        public IStatus GetDevicesExec(List<IComponent> m_lstComponents)
        {
            IStatus status;

            var foundDevices = new List<IDevice>();
            try
            {
                foundDevices.AddRange(GetDevicesFromComponents(m_lstComponents));

                status = new CommandStatus(eStatus.Success);
            }
            catch (Exception e)
            {
                status = new CommandStatus(eStatus.Failure, e.Message);
            }

            resultListDevices = foundDevices;

            return status;
        }
        private static List<IDevice> GetDevicesFromComponents(List<IComponent> lstComponents)
        {
            var returnList = new List<IDevice>();
            // Unlike the OS and platform helpers, the foreach casts every entry to Component, so a
            // non-Component entry throws InvalidCastException, which GetDevicesExec reports as
            // Failure with an empty list.
            foreach (Component component in lstComponents)
            {
                foreach (var device in component.Devices)
                {
                    if (!returnList.Contains(device))
                    {
                        returnList.Add(device);
                    }
                }
            }

            return returnList;
        }

        public IStatus GetInventoryCollectorDataExec(IRepository inputRepository)
        {
            // A hard cast: a repository that is not a Repository throws out of this method.
            var repo = (Repository)inputRepository;
            var returnList = new List<IInventoryComponent>();
            ICollection<IInventoryComponent> invCompList = repo.InventoryCollectorEntries;

            // The entries are copied into a new list, so later changes to this list do not alter
            // the repository's collection. The entry objects themselves are shared.
            returnList.AddRange(invCompList);
            resultListInvComp = returnList;
            return new CommandStatus(eStatus.Success);
        }

        /// <summary>
        /// Merges the bundles of every component into one distinct list. For example, components
        /// whose bundles are {A, B} and {B, C} give A, B, C.
        /// </summary>
        public IStatus GetBundlesExec(List<IComponent> m_lstComponents)
        {
            var foundBundles = new List<IBundle>();

            foreach (IComponent component in m_lstComponents)
            {
                ICollection<IBundle> bundlesForComponent = GetBundlesForComponent(component);

                foreach (IBundle compBundle in bundlesForComponent)
                {
                    if (!foundBundles.Contains(compBundle))
                    {
                        foundBundles.Add(compBundle);
                    }
                }
            }

            resultListBundles = foundBundles;
            return new CommandStatus(eStatus.Success);
        }
        private static ICollection<IBundle> GetBundlesForComponent(IComponent component)
        {
            // Throws for a non-Component, and nothing in GetBundlesExec catches the exception.
            var localComponent = (Component)component;
            return localComponent.Bundles;
        }
    }
}
