/*
 * Provides the base path for sample images.
 */
namespace CALVILIO.POS.Infrastructure.System
{
    public interface IImageBasePathProvider
    {
        string GetSampleImageBasePath();
    }
}
