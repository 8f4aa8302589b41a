/*
 * Subclasses write to a string target and read a DataSet from one.
 */
using System.Data;

namespace Interfaces.Write_Objects
{
    public abstract class WriterBase
    {
        public abstract void Write(string strTarget);
        public abstract DataSet Read(string strTarget);
    }
}
