namespace RMDataServiceLibrary.RMDatabase.Read
{
    #region Using Namespaces
        using global::System;
        using global::System.Collections.Generic;
        using global::System.Data.Objects;
        using global::System.Data.Objects.SqlClient;
        using global::System.Linq;
        using RMDataServiceLibrary.RMDataStructure;
    #endregion Using Namespaces

    /// <summary>
    /// Helper Class to read SubComponent Data from the RM15 database.
    /// </summary>
    internal class ReadDbSubComponents
    {
        #region Members

        #endregion

        #region Public Functions

        /// <summary>
        /// Read all subcomponents from Devices
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <returns>List of SubcomponentCoreModel</returns>
        public List<SubComponentCoreModel> ReadAllSubComponent(Guid deviceId)
        {
            List<SubComponentCoreModel> readAllSubComponent;
            using (var context = DatabaseSetup.CreateContext())
            {
                // The id list holds at most the one device id, and it is then matched against
                // the subcomponents' Device_Id, so the device's subcomponents are returned; an
                // unknown device gives an empty list.
                var subComponentGuids = (from d in context.Devices where d.Id == deviceId select d.Id).ToList<Guid>();
                // The mapper runs in memory after the entities are loaded; the
                // list is materialized before the context is disposed.
                readAllSubComponent =
                    (from sc in context.SubComponentSet
                     where subComponentGuids.Contains(sc.Device_Id)
                     select sc).AsEnumerable().Select(MapDbSubComponent2CoreModel).ToList<SubComponentCoreModel>();
            }
            return readAllSubComponent;
        }

        /// <summary>
        /// Read a single SubComponent Pci device
        /// </summary>
        /// <param name="subComponentId">PCI hardware guid</param>
        /// <returns>SubcomponentCoreModel for the PCI.</returns>
        public SubComponentCoreModel ReadSinglePCIInfo(Guid subComponentId)
        {
            SubComponentCoreModel readPciInfo = null;
            SubComponent subComponent;
            using (var context = DatabaseSetup.CreateContext())
            {
                // The entity is fetched and the context disposed before mapping, so the mapper
                // must read only scalar properties, never navigation ones.
                subComponent = context.SubComponentSet.FirstOrDefault(d => d.Id == subComponentId);
            }
            // An unknown id returns null rather than throwing.
            if (subComponent != null)
            {
                readPciInfo = MapDbSubComponent2CoreModel(subComponent);
            }
            return readPciInfo;
        }

        #endregion Public Functions

        #region Mapper Function

        /// <summary>
        /// Helper function to map a SubComponent object to SubComponentCoreModel
        /// </summary>
        /// <param name="sc">SubComponent object</param>
        /// <returns>SubComponentCoreModel object</returns>
        public static SubComponentCoreModel MapDbSubComponent2CoreModel(SubComponent sc)
        {
            // Copies only the four scalar fields, which keeps the model usable after the context
            // that loaded the entity is gone.
            return new SubComponentCoreModel()
            {
                Id = sc.Id,
                SubComponentId = sc.SubComponentId,
                Version = sc.Version,
                Name = sc.Name
            };
        }

        #endregion
    }
}
