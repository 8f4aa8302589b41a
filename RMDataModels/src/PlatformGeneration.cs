/*
 * Platform generations; GLower is -1, so G10 through G19 take 0 through 9.
 */
namespace RMDataModels
{
    public enum PlatformGeneration
    {
        GLower = -1,
        G10,
        G11,
        G12,
        G13,
        G14,
        G15,
        G16,
        G17,
        G18,
        G19,
        NotSupported,
        Unknown
    }
}
