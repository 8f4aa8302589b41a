/*
 * Describes a hardware platform by brand, model, form factor and BIOS ID.
 */
namespace Interfaces.Applications.Objects
{
    public interface IPlatform
    {
        string BrandName { get; }
        string ModelName { get; }
        string FormFactor { get; }
        string BiosID { get; }
    }
}
