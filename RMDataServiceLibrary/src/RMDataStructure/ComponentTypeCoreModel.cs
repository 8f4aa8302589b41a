namespace RMDataServiceLibrary.RMDataStructure
{
    using System;

    /// <summary>
    /// Contains Attributes For A Component Type.
    /// </summary>
    public class ComponentTypeCoreModel
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }
    }
}
