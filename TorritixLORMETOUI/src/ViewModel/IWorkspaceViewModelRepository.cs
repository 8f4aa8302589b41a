/*
 * Lets a type expose its RepositoryViewModel through a read-only property.
 */
namespace Torritix.LORMETO.UI.ViewModel
{
    public interface IWorkspaceViewModelRepository
    {
        RepositoryViewModel Repository { get; }
    }
}
