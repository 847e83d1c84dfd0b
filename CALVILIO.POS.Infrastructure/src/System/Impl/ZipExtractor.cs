/*
 * Unpacks a zip archive into a target folder one entry at a time, copying each file's bytes
 * through a 128 KB buffer. Before anything is written for an entry, its directory is checked: a
 * rooted path or one that resolves outside the target throws ArgumentException. That stops
 * extraction and leaves entries already written in place. Directory entries are created even when
 * empty.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using log4net;

namespace CALVILIO.POS.Infrastructure.System.Impl
{
    public class ZipExtractor : IZipExtractor
    {
        private readonly ILog log;

        public ZipExtractor(ILog log)
        {
            this.log = log;
        }

        public void Extract(string zipFile, string targetFolder)
        {
            UnZip(zipFile, targetFolder);
        }

        private void UnZip(string zipFile, string targetFolder)
        {
            log.Debug("Extrayendo " + zipFile + " a targetFolder " + targetFolder);
            Directory.CreateDirectory(targetFolder);
            // Normalised to end in exactly one separator, so the prefix test below does not match
            // a sibling such as C:\out2 against C:\out.
            string rootPath = Path.GetFullPath(targetFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

            using (var stream = File.OpenRead(zipFile))
            using (var zipInputStream = new ZipInputStream(stream))
            {
                ZipEntry entryZip;
                while ((entryZip = zipInputStream.GetNextEntry()) != null)
                {
                    string directoryName = Path.GetDirectoryName(entryZip.Name);
                    string fileName = Path.GetFileName(entryZip.Name);

                    // Rooted entries such as "C:\x\file" are refused before combining, because
                    // Path.Combine drops the target folder when its second argument is rooted.
                    if (Path.IsPathRooted(directoryName))
                    {
                        throw new ArgumentException(string.Format("El fichero {0} contiene rutas absolutas ({1}).", zipFile, directoryName));
                    }

                    // create directory
                    string targetDirectory = Path.Combine(targetFolder, directoryName);
                    string fullTargetDirectory = Path.GetFullPath(targetDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    // Catches entries like "../../x" whose resolved directory climbs out of the
                    // target. The comparison ignores case.
                    if (!fullTargetDirectory.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new ArgumentException(string.Format("El fichero {0} contiene rutas fuera del destino ({1}).", zipFile, directoryName));
                    }

                    Directory.CreateDirectory(targetDirectory);

                    // Only file entries are written. File.Create overwrites an existing file of
                    // the same name.
                    if (!entryZip.IsDirectory)
                    {
                        using (FileStream streamWriter = File.Create(Path.Combine(targetDirectory, fileName)))
                        {
                            int size = 0;
                            var data = new byte[128 * 1024];
                            // Reads until the current entry's stream returns 0; the final pass
                            // writes nothing.
                            do
                            {
                                size = zipInputStream.Read(data, 0, data.Length);
                                streamWriter.Write(data, 0, size);
                            }
                            while (size > 0);
                        }
                    }
                }
            }
        }
    }
}
