/*
 * Loads a bundled sample image and returns it resized to 120 by 120 and encoded as PNG bytes. It
 * tries a .png file first and then a .jpg file under a base folder chosen from where the entry
 * assembly runs. When no file is found, the result is an empty array rather than an exception.
 */
using System;
using System.Drawing;
using CALVILIO.POS.Infrastructure.Extensions;
using System.IO;
using System.Reflection;

namespace CALVILIO.POS.Infrastructure.Configuration
{
    public static class SampleImages
    {
        public static byte[] GetImageContent(string path, string imageFile)
        {
            var fullpath = GetFullImagePath(path, imageFile);
            if (string.IsNullOrEmpty(fullpath))
            {
                return new byte[] { };
            }

            return Image
                .FromFile(fullpath)
                .GetResized(120, 120)
                .ToPngByteArray();
        }

        private static string GetFullImagePath(string path, string imageFile)
        {
            foreach (var ext in new[] { "png", "jpg" })
            {
                // ChangeExtension replaces any extension already in imageFile, so "dish.jpg" still
                // tries dish.png first.
                var relativePath = Path.Combine(path, Path.ChangeExtension(imageFile, ext));
                var fullPath = Path.Combine(GetSampleImageBasePath(), relativePath);
                if (File.Exists(fullPath))
                {
                    return fullPath;
                }
            }

            return String.Empty;
        }

        private static string GetSampleImageBasePath()
        {
            var assemblyLocation = Assembly.GetEntryAssembly();
            if (assemblyLocation == null) { return string.Empty; }
            var assemblyDir = Path.GetDirectoryName(assemblyLocation.Location) ?? string.Empty;
            // The base folder is picked in this order: a shared\pictures folder beside the
            // executable; two levels up from a folder whose path contains "debug" or "release"
            // (checked without regard to case); otherwise one level up. With no entry assembly,
            // the base is empty and the path stays relative.
            if (Directory.Exists(Path.Combine(assemblyDir, @"shared\pictures")))
            {
                // Production
                return Path.GetFullPath(Path.Combine(assemblyDir, @"shared\pictures"));
            }

            // Dev time
            if (assemblyDir.ToLower().Contains("debug") || assemblyDir.ToLower().Contains("release"))
            {
                return Path.GetFullPath(Path.Combine(assemblyDir, @"..\..\src\pictures\"));
            }

            // Testing
            return Path.GetFullPath(Path.Combine(assemblyDir, @"..\src\pictures\"));
        }
    }
}
