/*
 * Delegate type for handlers that receive one SearchFilterBase argument and return nothing.
 */
using RepositoryManager.Utilities.Filters;

namespace RepositoryManager.Controls
{
    public delegate void SearchFilterChangedDelegate (SearchFilterBase searchFilterBase);
}
