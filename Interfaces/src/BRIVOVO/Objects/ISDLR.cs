/*
 * Holds an SDLR's generation IDs, its LOB and system links, and its model name and revision, all
 * as strings.
 */
namespace Interfaces.BRIVOVO.Objects
{
    public interface ISDLR
    {
        string BlockGenID { get; }
        string SDLRGenID { get; }
        string LOBVersionID { get; }
        string LOBGenID { get; }
        string SystemGenID { get; }
        string ModelName { get; }
        string RevDateTime { get; }
        string Rev { get; }
    }
}
