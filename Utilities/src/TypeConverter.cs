using System;

namespace Utilities
{
    /// <summary>
    /// Converter delegates for List.ConvertAll.
    /// </summary>
    public static class TypeConverter
    {
        /// <summary>
        /// Casts each item to TU with "as", so an item that is not a TU becomes null.
        /// </summary>
        public static Converter<T, TU> ArbitraryCast<T, TU>() where TU : class
        {
            return delegate(T item)
            {
                return item as TU;
            };
        }
    }
}
