/*
 * Fetches inventory component records through ReadDbInvComponent, either all records for a
 * repository or one by id. It copies their version, hash, path, release, size and status fields
 * into InvComponentApiData objects. Both getters go through one mapper, which turns a missing
 * record into an empty object instead of null, so callers always receive a non-null item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using RMDataServiceLibrary.RMDataStructure;
using RMDataServiceLibrary.RMDatabase.Read;

namespace RMDataServiceLibrary.DataServiceAPI
{
    public class ConvertInvComp2CoreModel
    {
        public static List<InvComponentApiData> GetComponentAllApiData(Guid repositoryId)
        {
            var readDbInvComponent = new ReadDbInvComponent();
            List<InvComponentCoreModel> invComponentCoreModel = readDbInvComponent.ReadInvComponents(repositoryId);
            // The list keeps the reader's order, and any null entry becomes an empty
            // InvComponentApiData rather than being dropped.
            List<InvComponentApiData> invComponentApiDatas = (invComponentCoreModel.Select(MapCoreModel2ApiData)).ToList();
            return invComponentApiDatas;
        }

        /// <summary>
        /// Unlike the list method, this takes no repository id; the component id alone selects the
        /// record.
        /// </summary>
        public static InvComponentApiData GetComponentApiData( Guid componentId)
        {
            var readDbInvComponent = new ReadDbInvComponent();
            InvComponentCoreModel invComponentCoreModel = readDbInvComponent.ReadSingleInvComponent(componentId);
            return MapCoreModel2ApiData(invComponentCoreModel);
        }

        private static InvComponentApiData MapCoreModel2ApiData(InvComponentCoreModel coreModel)
        {
            if (null == coreModel)
            {
                // An empty object, not null, marks a missing record, so callers have to inspect
                // its fields rather than test for null.
                return new InvComponentApiData();
            }
            var invComponentApiData = new InvComponentApiData
                                          {
                                                TorritixVersion = coreModel.TorritixVersion,
                                                HashMd5 = coreModel.HashMd5,
                                                Id = coreModel.Id,
                                                OsCode = coreModel.OsCode,
                                                Path = coreModel.Path,
                                                ReleaseDate = coreModel.ReleaseDate,
                                                ReleaseId = coreModel.ReleaseId,
                                                Size = coreModel.Size,
                                                ValidStatus = coreModel.ValidStatus,
                                                VendorVersion = coreModel.VendorVersion,
                                                VersionHash = coreModel.VersionHash
                                          };  
            return invComponentApiData;
        }
    }
}
