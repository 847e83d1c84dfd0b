using System;
using System.IO;
using CALVILIO.Common.System;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;

namespace CALVILIO.POS.Infrastructure.System.Impl
{
	public class Compressor : ICompressor
	{
		private readonly IFileSystem fileSystem;

		public Compressor(IFileSystem fileSystem)
		{
		    this.fileSystem = fileSystem;
		}

		/// <summary>
		/// The whole compressed payload is held in memory. File.Create truncates any existing file
		/// at fileName.
		/// </summary>
		public void DecompressGzip(byte[] compressedBuffer, string fileName)
		{
			using(var ms = new MemoryStream(compressedBuffer))
			{
				using (var gzipInputStream = new GZipInputStream(ms))
				{
					using (FileStream fs= File.Create(fileName))
					{
						const int BUFFER_SIZE = 65536;
						var buffer = new byte[BUFFER_SIZE];
						int read;
						while ((read = gzipInputStream.Read(buffer, 0, buffer.Length)) > 0)
						{
							fs.Write(buffer, 0, read);
						}
					}
				}
			}
		}

		public void DecompressZip(Stream compressedStream, string targetFolder, bool useOriginalFolders)
		{
			// Drops the trailing backslash so that entry folders can be appended by string
			// concatenation.
			if (targetFolder.EndsWith("\\")) targetFolder = targetFolder.Substring(0, targetFolder.Length - 1);
		    
            fileSystem.EnsureFolderExists(targetFolder);

			using (var zipInputStream = new ZipInputStream(compressedStream))
			{
				ZipEntry theEntry;
				// Directory entries only create their folder. File entries are also written to
				// disk.
				while ((theEntry = zipInputStream.GetNextEntry()) != null)
				{
					var zipEntryTargetFolder = GetEntryTargetFolder(theEntry, targetFolder, useOriginalFolders);
                    fileSystem.EnsureFolderExists(zipEntryTargetFolder);
				    // Only the file name of the entry is kept. Without original folders, every
				    // file lands flat in the target, and files with the same name overwrite each
				    // other.
				    if (!theEntry.IsDirectory) DecompressZipEntry(zipInputStream, Path.Combine(zipEntryTargetFolder, Path.GetFileName(theEntry.Name)));
				}
			}
		}

        private static void DecompressZipEntry(Stream zipInputStream, string fullFilleName)
        {
            using (FileStream streamWriter = File.Create(fullFilleName))
            {
                const int ARBITRARY_SIZE = 131072;// 128k
                var data = new byte[ARBITRARY_SIZE];
                int size;
                do
                {
                    // The final Read returns 0, and writing 0 bytes leaves the file unchanged.
                    size = zipInputStream.Read(data, 0, data.Length);
                    streamWriter.Write(data, 0, size);
                }
                while (size > 0);
            }
        }

	    private static string GetEntryTargetFolder(ZipEntry theEntry, string targetFolder, bool useOriginalFolders)
	    {
            var directoryName = "";
            if (useOriginalFolders)
            {
                directoryName = Path.GetDirectoryName(theEntry.Name);
            }
            // An entry path with a drive letter, such as "C:\data", has its drive removed so it is
            // rebuilt under the target folder.
            int indexOfDriveLetterSeparator = directoryName.IndexOf(":\\");
            if (indexOfDriveLetterSeparator > 0)
            {
                directoryName = targetFolder + Path.DirectorySeparatorChar + directoryName.Substring(indexOfDriveLetterSeparator + 2);
            }
            else
            {
                directoryName = directoryName.Length > 0 ? targetFolder + Path.DirectorySeparatorChar + directoryName : targetFolder;
            }

            var fullTargetFolder = Path.GetFullPath(targetFolder);
            var fullDirectoryName = Path.GetFullPath(directoryName);
            // Rejects entries whose folder, once resolved through "..", points outside the target
            // folder.
            if (!fullDirectoryName.StartsWith(fullTargetFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException(string.Format("La entrada {0} queda fuera de la carpeta de destino {1}", theEntry.Name, targetFolder));
            }

	        return directoryName;
	    }
	}
}
