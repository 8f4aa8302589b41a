using System;

namespace RMDataServiceLibrary.DataServiceAPIDataObjects
{
    /// <summary>
    /// A system model (platform); BiosId is the system id and FormFactor the system type read
    /// from the model name.
    /// </summary>
    public class PlatformApiData
    {
        public Guid Id { get; set; }
        public String BrandName { get; set; }
        public String BrandKey { get; set; }
        public String BrandPrefix { get; set; }
        public String ModelName { get; set; }
        public String BiosId { get; set; }
        public String FormFactor { get; set; }
    }
}
