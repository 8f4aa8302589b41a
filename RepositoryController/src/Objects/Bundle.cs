/*
 * Defines an abstract base for bundle objects that wrap a data row, declaring the component,
 * platform and operating-system add/remove members and the metadata properties that concrete
 * bundles must supply. Equality is by reference: Equals and the equality operators count two
 * bundles as equal only when they are the same object, while the hash code comes from BundleId. An
 * implicit conversion lets a bundle stand in wherever a DataRow is expected by delegating to
 * GetDataRow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Interfaces;

namespace RepositoryController.Objects
{
    public abstract class Bundle : DataRowWrapper, Interfaces.Applications.Objects.IBundle
    {
        /// <summary>
        /// Single-item add and remove methods return a bool, while the collection overloads return
        /// void, so callers of those overloads get no per-item result.
        /// </summary>
        public abstract bool AddComponent(Interfaces.Applications.Objects.IComponent componentToAdd);
        public abstract bool RemoveComponent(Interfaces.Applications.Objects.IComponent componentToRemove);
        public abstract bool AddPlatform(Interfaces.Applications.Objects.IPlatform platformToAdd);
        public abstract bool RemovePlatform(Interfaces.Applications.Objects.IPlatform platformToRemove);
        public abstract void AddPlatforms(ICollection<Interfaces.Applications.Objects.IPlatform> platformsToAdd);
        public abstract void RemovePlatforms(ICollection<Interfaces.Applications.Objects.IPlatform> platformsToRemove);
        public abstract bool AddOperatingSystem(Interfaces.Applications.Objects.IOperatingSystem operatingSystemToAdd);
        public abstract void AddOperatingSystems(ICollection<Interfaces.Applications.Objects.IOperatingSystem> operatingSystemsToAdd);
        public abstract bool RemoveOperatingSystem(Interfaces.Applications.Objects.IOperatingSystem operatingSystemToRemove);
        public abstract void RemoveOperatingSystems(ICollection<Interfaces.Applications.Objects.IOperatingSystem> operatingSystemsToRemove);
        public abstract ICollection<Interfaces.Applications.Objects.IOperatingSystem> OperatingSystems { get; }
        public abstract ICollection<Interfaces.Applications.Objects.IPlatform> Platforms { get; }
        public abstract ICollection<Interfaces.Applications.Objects.IComponent> Components { get; }
        public abstract string Name { get; set; }
        public abstract string ID { get; set; }
        public abstract Guid BundleId { get; }
        public abstract string Description { get; set; }
        public abstract string Date { get; }
        public abstract string Version { get; set; }
        public abstract string OSType { get; }
        public abstract string OS { get; }
        public abstract string Path { get; set; }
        public abstract System.Data.DataRow GetDataRow();

        public abstract long Size { get; set; }

        public abstract string Generation { get; }

        public abstract string Brand { get; }

        public abstract string Author
        {
            get;
        }

        public abstract void UpdateValues();

        /// <summary>
        /// A null bundle converts to a null row instead of throwing; any other bundle converts to
        /// whatever its GetDataRow returns.
        /// </summary>
        public static implicit operator DataRow(Bundle bundle)
        {
            DataRow toReturn = null;
            if (bundle != null)
            {
                toReturn = bundle.GetDataRow();
            }
            return toReturn;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // Only the very same instance is equal, so two bundles sharing a BundleId still
            // compare unequal.
            return ReferenceEquals(this, obj);
        }

        public static bool operator ==(Bundle a, Bundle b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            // Reached only when a and b are different references; the casts to object keep these
            // null checks from calling this operator again. This branch and the final return both
            // give false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            return false;
        }

        public static bool operator !=(Bundle a, Bundle b)
        {
            return !(a == b);
        }

        public override int GetHashCode()
        {
            // Equal bundles are one instance with one BundleId, so they always hash alike;
            // distinct bundles with the same BundleId also hash alike but stay unequal.
            return BundleId.GetHashCode();
        }
    }
}
