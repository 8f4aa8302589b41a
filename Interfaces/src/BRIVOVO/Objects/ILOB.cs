/*
 * Holds an ILOB's generation, version and brand IDs and its description.
 */
namespace Interfaces.BRIVOVO.Objects
{
    public interface ILOB
    {
        string LobGenID { get; }
        string LobVersionID { get; }
        string Description { get; }
        string BrandID { get; }
    }
}
