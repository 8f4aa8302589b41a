/*
 * Reads system records through ReadDbSystem, for a bundle, a component or a single id, and maps
 * each one to PlatformApiData. One shared mapper copies the brand and model fields, puts SystemId
 * into BiosId and derives FormFactor from the model name through TorritixPlatform.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.RMDataStructure;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using Utilities.BRIVOVO;


namespace RMDataServiceLibrary.DataServiceAPI
{
    public class ConvertPlatform2CoreModel
    {
        public static List<PlatformApiData> GetBundlePlatforms(Guid repositoryApiId, Guid bundleId)
        {
            var readDbSystem = new ReadDbSystem();
            // A null record maps to null and stays in the list, so callers can see null entries.
            List<PlatformApiData> platformApiDatas = (readDbSystem.ReadBundleSystems(repositoryApiId, bundleId).Select(ConvertDb2CoreModel)).ToList();
            return platformApiDatas;
        }

        public static List<PlatformApiData> GetComponentPlatforms(Guid repositoryApiId, Guid componentId)
        {
            var readDbSystem = new ReadDbSystem();
            List<PlatformApiData> platformApiDatas = (readDbSystem.ReadComponentSystems(repositoryApiId, componentId).Select(ConvertDb2CoreModel)).ToList();
            return platformApiDatas;
        }

        private static PlatformApiData ConvertDb2CoreModel(SystemCoreModel systemCoreModel)
        {
            // Null in gives null out, which GetPlatform passes straight to its caller when
            // ReadSingleSystem yields null.
            if (systemCoreModel == null)
            {
                return null;
            }
            // FormFactor is the string form of whatever GetSystemTypeFromSystemName returns for
            // ModelName, so it follows the model name rather than a stored value.
            var platformApiData = new PlatformApiData
                                      {
                                          Id = systemCoreModel.Id,
                                          BrandName = systemCoreModel.BrandName,
                                          BrandKey = systemCoreModel.BrandKey,
                                          BrandPrefix = systemCoreModel.BrandPrefix,
                                          ModelName = systemCoreModel.ModelName,
                                          BiosId = systemCoreModel.SystemId,
                                          FormFactor = TorritixPlatform.GetSystemTypeFromSystemName(systemCoreModel.ModelName).ToString()
                                      };
            return platformApiData;
        }

        public static PlatformApiData GetPlatform(Guid repositoryId, Guid platformId)
        {
            var readDbSystem = new ReadDbSystem();
            SystemCoreModel systemCoreModel = readDbSystem.ReadSingleSystem(repositoryId, platformId);
            return ConvertDb2CoreModel(systemCoreModel);
        }

    }
}
