/*
 * Names the crop modes: original, fit, fill and carving.
 */
namespace TELTETEC.API.PropertryTypes
{
    public enum CropMode
    {
        Original,
        Fit,
        Fill,
        Carving
    }
}
