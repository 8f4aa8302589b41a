/*
 * Holds the fields for one repository refresh, keeping the inventory XML as a string behind an
 * XDocument property.
 */
using System;
using System.Xml.Linq;

namespace RepositoryController.Objects
{
    [Serializable]
    public class RepositoryRefreshInfo
    {
        public string RepoID;
        public int RepoType;
        public string SpectreHost;
        public string VCHost;
        public string SourceRepository;
        public bool GetAllDeviceUpdates;

        private string inventoryXML;

        public override int GetHashCode()
        {
            // Example: source "A" with type 2 hashes the string "A2".
            return (SourceRepository + RepoType).GetHashCode();
        }

        public XDocument InventoryXML
        {
            // Each read parses the stored string again and returns a new XDocument.
            get { return XDocument.Parse(inventoryXML); }
            set { inventoryXML = value.ToString(); }
        }
    }
}
