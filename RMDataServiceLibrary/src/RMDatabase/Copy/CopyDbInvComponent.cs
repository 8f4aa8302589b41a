namespace RMDataServiceLibrary.RMDatabase.Copy
{
    using global::System;
    using global::System.Linq;

    /// <summary>
    /// Copies one inventory component from a repository into another, matching the target by OsCode
    /// rather than by Id, so each target repository holds at most one copied component per OsCode
    /// that this method touches.
    /// </summary>
    public class CopyDbInvComponent
    {
        #region Methods

        /// <summary>
        ///     This methods copy every InventoryComponent with the currentRepoId and currentComponent Id to the nextRepoId.
        /// </summary>
        /// <param name="currentRepoId">ID of the repository to get the component from.</param>
        /// <param name="nextRepoId">ID of the repository to put the copy into.</param>
        /// <param name="currentComponentId">ID of the component to get.</param>
        /// <returns>Returns the ID of the new component in the next repository.</returns>
        public Guid CopyInventoryComponent(Guid currentRepoId, Guid nextRepoId, Guid currentComponentId)
        {
            Guid returnValue;
            using (var entity = DatabaseSetup.CreateContext())
            {
                // Both the Id and the repository must match; a component Id from a different
                // repository counts as not found.
                var fromInvCom =
                    entity.InventoryComponents.FirstOrDefault(
                        invcom => invcom.Id == currentComponentId && invcom.Repository_Id == currentRepoId);

                if (fromInvCom == null)
                {
                    // Guid.Empty signals that there was nothing to copy, and no changes are saved.
                    return Guid.Empty;
                }

                // When several target components share the OsCode, only the first one returned is
                // updated.
                var toInvComp =
                    entity.InventoryComponents.FirstOrDefault(
                        invcom => invcom.Repository_Id == nextRepoId && invcom.OsCode == fromInvCom.OsCode);

                if (toInvComp == null)
                {
                    // The copy gets a fresh Id, so the returned Id differs from currentComponentId
                    // whenever a new row is added.
                    var newInvComponent = this.CreateFromInvComponent(fromInvCom);
                    newInvComponent.Repository_Id = nextRepoId;
                    entity.InventoryComponents.AddObject(newInvComponent);
                    returnValue = newInvComponent.Id;
                }
                else
                {
                    // An existing match keeps its own Id and repository and only takes the source
                    // values.
                    this.UpdateInvComponent(fromInvCom, toInvComp);
                    returnValue = toInvComp.Id;
                }

                // One SaveChanges call, so either the insert or the update is written, not both.
                entity.SaveChanges();
            }

            return returnValue;
        }

        #endregion

        #region Helper methods

        /// <summary>
        ///     This method updates the toInvComp with the new values of fromInvComp.
        /// </summary>
        /// <param name="fromInvComp">Inventory Component holding the new values.</param>
        /// <param name="toInvComp">Inventory Component where the new values will be mapped to.</param>
        private void UpdateInvComponent(InventoryComponent fromInvComp, InventoryComponent toInvComp)
        {
            // DateTime records when the copy happened, not the source's timestamp;
            // CreateFromInvComponent does the same.
            toInvComp.DateTime = DateTime.Now;
            toInvComp.TorritixVersion = fromInvComp.TorritixVersion;
            toInvComp.HashMD5 = fromInvComp.HashMD5;
            toInvComp.OsCode = fromInvComp.OsCode;
            toInvComp.Path = fromInvComp.Path;
            toInvComp.ReleaseDate = fromInvComp.ReleaseDate;
            toInvComp.ReleaseId = fromInvComp.ReleaseId;
            toInvComp.Size = fromInvComp.Size;
            toInvComp.ValidStatus = fromInvComp.ValidStatus;
            toInvComp.VendorVersion = fromInvComp.VendorVersion;
            toInvComp.VersionHash = fromInvComp.VersionHash;
        }

        /// <summary>
        ///     This method copies the values of an Inventory Component to a new one.
        /// </summary>
        /// <param name="fromInvComp">Inventory Component to get the values from.</param>
        /// <returns>Returns an Inventory Component with the new values.</returns>
        private InventoryComponent CreateFromInvComponent(InventoryComponent fromInvComp)
        {
            return new InventoryComponent
                {
                    DateTime = DateTime.Now,
                    TorritixVersion = fromInvComp.TorritixVersion,
                    HashMD5 = fromInvComp.HashMD5,
                    Id = Guid.NewGuid(),
                    OsCode = fromInvComp.OsCode,
                    Path = fromInvComp.Path,
                    ReleaseDate = fromInvComp.ReleaseDate,
                    ReleaseId = fromInvComp.ReleaseId,
                    Size = fromInvComp.Size,
                    ValidStatus = fromInvComp.ValidStatus,
                    VendorVersion = fromInvComp.VendorVersion,
                    VersionHash = fromInvComp.VersionHash
                };
        }

        #endregion
    }
}
