/*
 * Delegate type for handlers that receive a SearchFilters object and return nothing.
 */
using RepositoryManager.Utilities.Filters;

namespace RepositoryManager.Controls
{
    public delegate void SearchChangedDelegate(SearchFilters filters);
}
