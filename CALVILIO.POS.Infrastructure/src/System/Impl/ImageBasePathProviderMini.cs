/*
 * Places sample images in a fixed subfolder of the user's Pictures folder, without checking that
 * it exists.
 */
using System;
using System.IO;

namespace CALVILIO.POS.Infrastructure.System.Impl
{
    public class ImageBasePathProviderMini : IImageBasePathProvider
    {
        public string GetSampleImageBasePath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "Ágora Mini Retail - Imágenes de Muestra");
        }
    }
}
