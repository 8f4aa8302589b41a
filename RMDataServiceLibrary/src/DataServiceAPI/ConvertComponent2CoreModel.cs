using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using RMDataServiceLibrary.RMDataStructure;
using RMDataServiceLibrary.RMDatabase.Read;

namespace RMDataServiceLibrary.DataServiceAPI
{
    /// <summary>
    /// Maps stored component records to ComponentApiData objects.
    /// </summary>
    public class ConvertComponent2CoreModel
    {
        //
        // This is a constant for unknown size of the component. Normally when the size
        // of the component is initially unknown, the size is set to 0. However,
        // if the component is 0 bytes, we will have the following code continue to retry the
        // download forever since the size will eventually update to 0. The changer of the size to
        // a negative number will ensure that the new size will be different.
        public static int SIZES_UPDATING = -3;

        public static List<ComponentApiData> GetComponentAllApiData(Guid repositoryId)
        {
            var readDbComponent = new ReadDbComponent();
            List<ComponentCoreModel> componentCoreModels = readDbComponent.ReadAllComponents(repositoryId);
            // Returns one entry per record read; a null record becomes an empty ComponentApiData.
            List<ComponentApiData> componentApiDatas = (componentCoreModels.Select(MapCoreModel2ApiData)).ToList();
            return componentApiDatas;
        }

        public static ComponentApiData GetComponentApiData(Guid repositoryId, Guid componentId)
        {
            var readDbComponent = new ReadDbComponent();
            ComponentCoreModel componentCoreModels = readDbComponent.ReadSingleComponent(repositoryId, componentId);
            return MapCoreModel2ApiData(componentCoreModels);
        }

        /// <summary>
        /// A null record gives a default object rather than null, so callers cannot use null to
        /// detect a missing component.
        /// </summary>
        private static ComponentApiData MapCoreModel2ApiData(ComponentCoreModel coreModel)
        {
            if (null == coreModel)
            {
                return new ComponentApiData();
            }
            // Category and CategoryDescription repeat LuCategoryCode and LuCategory.
            // Path.GetDirectoryName throws if Path holds invalid characters. The four id
            // collections must not be null.
            return new ComponentApiData
            {
                CreationDate = coreModel.CreationDate,
                Description = coreModel.Description,
                Id = coreModel.Id,
                Name = coreModel.Name,
                ReleaseDate = coreModel.ReleaseDate,
                ReleaseID = coreModel.ReleasedId,
                TorritixVersion = coreModel.TorritixVersion,
                FileName = coreModel.FileName,
                Md5Hash = coreModel.HashMd5,
                PackageType = coreModel.PackageType,
                Path = coreModel.Path,
                SubDir = Path.GetDirectoryName(coreModel.Path),
                VendorVersion = coreModel.VendorVersion,
                Criticality = coreModel.Criticality,
                Size = coreModel.Size,
                Type = coreModel.ComponentType,
                TypeCode = coreModel.ComponentTypeCode,
                TypeId = coreModel.ComponentTypeId,
                LuCategoryId = coreModel.LuCategoryId,
                LuCategory = coreModel.LuCategory,
                LuCategoryCode = coreModel.LuCategoryCode,
                Category = coreModel.LuCategoryCode,
                CategoryDescription = coreModel.LuCategory,
                SubCode = coreModel.SubCode,
                SubCodeDisplay = coreModel.SubCodeDisplay,
                PlatformIds = coreModel.SystemIds.ToList(),
                BundleIds = coreModel.BundleIds.ToList(),
                DeviceIds = coreModel.DeviceIds.ToList(),
                OsIds = coreModel.OsIds.ToList(),
                SupportLink = coreModel.ImportantInfo
            };
        }

    }
}
