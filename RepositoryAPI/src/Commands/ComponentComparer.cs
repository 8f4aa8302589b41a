using System.Collections.Generic;
using Interfaces.Applications.Objects;

namespace RepositoryAPI.Commands
{
    /// <summary>
    /// Treats two components as the same when their IDs match.
    /// </summary>
    public class ComponentComparer : IEqualityComparer<IComponent>
    {
        public bool Equals(IComponent x, IComponent y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }
            return x != null && y != null && x.ID == y.ID;
        }

        public int GetHashCode(IComponent obj)
        {
            return obj == null ? 0 : obj.ID.GetHashCode();
        }
    }
}
