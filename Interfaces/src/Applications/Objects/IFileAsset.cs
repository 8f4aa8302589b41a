/*
 * Gives a file-backed item its full path; IComponent and IInventoryComponent both extend it.
 */
namespace Interfaces.Applications.Objects
{
    public interface IFileAsset
    {
        string FullPath { get; }
    }
}
