/*
 * Builds a SubComponentCoreModel for every subcomponent element of a device, copying its id, its
 * version and the first Display as its name. Each model is appended to the repository's
 * SubComponentSet, and the new Ids are returned in input order.
 */
using System;
using System.Collections.Generic;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.CatalogParser.Import
{
    public class ImportSubComponent
    {
        private readonly RepositoryCoreModel repositoryCoreModel;

        public ImportSubComponent(RepositoryCoreModel repositoryCoreModel)
        {
            this.repositoryCoreModel = repositoryCoreModel;
        }

        //Returns List<SubComponent> Id list
        internal List<Guid> ReadSubComponent(
            ManifestSoftwareComponentSupportedDevicesDeviceSubComponent[] subComponent)
        {
            //Do not need to use Hashset as Manifest has unique entries
            var subComponentIds = new List<Guid>();
            // Null or empty input yields an empty list.
            if (subComponent != null && subComponent.Length > 0)
            {
                foreach (var component in subComponent)
                {
                    var subComponentCore = new SubComponentCoreModel();
                    subComponentCore.Id = Guid.NewGuid();
                    subComponentCore.SubComponentId = component.subComponentID;
                    subComponentCore.Version = component.version;

                    // Name stays unset when the element has no Display; later Display entries are
                    // ignored.
                    if (!ImporterUtilities.ArrayNullOrEmpty(component.Display))
                        subComponentCore.Name = component.Display[0].Value;

                    // Every element is added without a lookup, so a subcomponent listed under
                    // several devices gets a separate entry and Id each time.
                    repositoryCoreModel.SubComponentSet.Add(subComponentCore);
                    subComponentIds.Add(subComponentCore.Id);
                }
            }
            return subComponentIds;
        }
    }
}
