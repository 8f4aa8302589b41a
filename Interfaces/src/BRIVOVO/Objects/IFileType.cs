/*
 * Names a file type; the name can be set.
 */
namespace Interfaces.BRIVOVO.Objects
{
    public interface IFileType
    {
        string FileTypeName { get; set; }
    }
}
