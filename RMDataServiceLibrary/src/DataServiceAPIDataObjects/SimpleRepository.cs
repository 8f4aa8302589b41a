/*
 * Lightweight repository and bundle shapes: a repository with an id and name owns a list of
 * bundles, each with an id, name and OS type.
 */
using System;
using System.Collections.Generic;

namespace RMDataServiceLibrary.DataServiceAPIDataObjects
{
    /// <summary>
    /// A plain holder with backing fields and no checks on the values.
    /// </summary>
    public class SimpleBundle
    {
        private Guid id;

        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string osType;

        public string OsType
        {
            get { return osType; }
            set { osType = value; }
        }
    }

    public class SimpleRepository
    {
        #region Ctor
        public SimpleRepository()
        {
            simpleBundles = new List<SimpleBundle>();
        }
        #endregion

        #region Scalar Properties
        private Guid id;

        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }

        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        #endregion

        /// <summary>
        /// The list is created in the constructor and has no setter, so it is never null and
        /// callers fill it through Add rather than replacing it.
        /// </summary>
        private readonly List<SimpleBundle> simpleBundles;

        public List<SimpleBundle> SimpleBundles
        {
            get { return simpleBundles; }
        }
    }
}
