namespace RMDataServiceLibrary.RMDataStructure
{
    using System;

    /// <summary>
    /// Contains Attributes For The Repository Category.
    /// </summary>
    public class CategoryCoreModel
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the Category code.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the Category name.
        /// </summary>
        public string Name { get; set; }
    }
}
