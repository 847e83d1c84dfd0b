/*
 * Wraps another IDBBackup and packs its output into a SharpZipLib zip with two empty marker files.
 * One marker's name records the product and version, the other's the database server identifier.
 * Create writes the inner backup and both markers beside the target, zips them and always removes
 * the loose files. Restore checks the markers against the running product and the server, extracts
 * the inner backup to the temp folder, restores it and deletes the extracted copy. Paths that
 * already carry the inner extension bypass zipping in both directions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using log4net;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Infrastructure.Backup.Impl
{
    public class CompressedDBBackup : IDBBackup
    {
        private readonly IDBBackup dbBackup;
        private readonly ISystemEnvironment systemEnvironment;

        public CompressedDBBackup(IDBBackup dbBackup, ISystemEnvironment systemEnvironment)
        {
            this.dbBackup = dbBackup;
            this.systemEnvironment = systemEnvironment;
        }

        public void Create(string connectionString, string backupFileName)
        {           
            // The extension comparison ignores case and the leading dot. With an inner extension
            // of bak, x.BAK is written as a plain backup, while x.bakz goes through the zip path.
            if (Path.GetExtension(backupFileName).ToLower().TrimStart('.') == dbBackup.FileExtension.ToLower())
            {
                dbBackup.Create(connectionString, backupFileName);
                return;
            }

            var dir = Path.GetDirectoryName(backupFileName);
            var backupNameWithoutExtension = Path.GetFileNameWithoutExtension(backupFileName);
            
            var dbBackupFileName = Path.Combine(dir, String.Format("{0}.{1}", backupNameWithoutExtension, dbBackup.FileExtension));
            // The markers are empty; only their names carry data, for example Name_2.1.0.dat and
            // the server identifier plus .db. AssertIsCompatible reads these back from the entry
            // names.
            var metaDataFilename = Path.Combine(dir, String.Format("{0}_{1}.dat", systemEnvironment.ProductName, systemEnvironment.ApplicationVersion));
            var dbServerFilename = Path.Combine(dir, "{0}.db".F(dbBackup.GetDBServerIdentifier(connectionString)));
            try
            {
                dbBackup.Create(connectionString, dbBackupFileName);
                File.WriteAllText(metaDataFilename, "");
                File.WriteAllText(dbServerFilename, "");
                Compress(backupFileName, new[] { dbBackupFileName, metaDataFilename, dbServerFilename});
            }
            finally
            {
                // Runs on success and failure alike, so at most the archive remains in the target
                // folder.
                if (File.Exists(dbBackupFileName)) File.Delete(dbBackupFileName);
                if (File.Exists(metaDataFilename)) File.Delete(metaDataFilename);
                if (File.Exists(dbServerFilename)) File.Delete(dbServerFilename);
            }
        }

        private void Compress(string fileName, IEnumerable<string> filesToCompress)
        {
            using (var dbZippedStream = File.Create(fileName))
            using (var zipStream = new ZipOutputStream(dbZippedStream))
            {
                zipStream.UseZip64 = UseZip64.Dynamic;
                // Level 5 on the library's 0 to 9 scale. Dynamic Zip64 decides from each entry's
                // size, which is why Size is set on every entry below.
                zipStream.SetLevel(5);
                filesToCompress.Each(fileToCompress =>
                {
                    var fileInfo = new FileInfo(fileToCompress);
                    var dir = Path.GetDirectoryName(fileToCompress);
                    // Removing the directory leaves a leading separator, which CleanName strips.
                    // Entries therefore sit at the archive root under bare file names, which the
                    // compatibility checks and Decompress match on.
                    var entry = new ZipEntry(ZipEntry.CleanName(fileToCompress.Replace(dir, "")))
                    {
                        DateTime = fileInfo.LastWriteTime,
                        Size = fileInfo.Length
                    };
                    zipStream.PutNextEntry(entry);
                    using (var fileReader = File.OpenRead(fileToCompress))
                    {
                        int bytesRead;
                        const int largeCopyBuffer = 1024 * 1024;
                        var buffer = new byte[largeCopyBuffer];
                        do
                        {
                            // Copies in 1 MiB chunks. The final Read returns 0, writes nothing and
                            // ends the loop.
                            bytesRead = fileReader.Read(buffer, 0, buffer.Length);
                            zipStream.Write(buffer, 0, bytesRead);
                        } while (bytesRead > 0);
                    }
                    zipStream.CloseEntry();
                });
            }
        }

        public void Restore(string connectionString, string backupFileName)
        {
            if(Path.GetExtension(backupFileName).ToLower().TrimStart('.') == dbBackup.FileExtension.ToLower()){
                dbBackup.Restore(connectionString, backupFileName);
                return;
            }

            // The marker names are checked before anything is extracted or restored.
            AssertIsCompatible(backupFileName, connectionString);
            
            string decompressedFile = null;
            
            try {
                var tempPath = Path.GetTempPath();
                
                decompressedFile = Decompress(tempPath, backupFileName);
                dbBackup.Restore(connectionString, decompressedFile);        
            }finally{
                // Null when extraction failed before creating a file. Otherwise the temp copy is
                // removed whether or not the restore succeeded.
                if(decompressedFile!= null) File.Delete(decompressedFile);
            }
        }

        private string Decompress(string tempPath, string backupFileName)
        {
            using (var dbZippedStream = File.OpenRead(backupFileName))
            {
                var zipFile = new ZipFile(dbZippedStream) {UseZip64 = UseZip64.Dynamic};
                // The inner backup is the single entry whose name ends in the inner extension. No
                // such entry raises a localized ArgumentException, and several make
                // SingleOrDefault throw InvalidOperationException.
                var entry = zipFile.Cast<ZipEntry>().SingleOrDefault(x => x.Name.EndsWith(dbBackup.FileExtension));
                if (entry == null)
                    throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_BACKUP, Path.GetFileName(backupFileName)), dbBackup.FileExtension);
                using (var zipInputStream = zipFile.GetInputStream(entry))
                {
                    var basePath = Path.GetFullPath(tempPath);
                    // The trailing separator makes the prefix test below accept only paths inside
                    // the temp folder. Without it, a sibling folder whose name merely starts the
                    // same way would also pass.
                    if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                        basePath += Path.DirectorySeparatorChar;
                    var temporalFile = Path.GetFullPath(Path.Combine(basePath, entry.Name));
                    // An entry name that resolves outside the temp folder, for example through ..
                    // segments, is rejected as an invalid backup.
                    if (!temporalFile.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                        throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_BACKUP, Path.GetFileName(backupFileName)), dbBackup.FileExtension);
                    using (var dbStream = File.Create(temporalFile))
                    {
                        int bytesRead;
                        const int largeCopyBuffer = 1024 * 1024;
                        var buffer = new byte[largeCopyBuffer];
                        do
                        {
                            bytesRead = zipInputStream.Read(buffer, 0, buffer.Length);
                            dbStream.Write(buffer, 0, bytesRead);
                        } while (bytesRead > 0);
                    }
                    return temporalFile;
                }
            }
        }

        public string GetDBServerIdentifier(string connectionString)
        {
            return dbBackup.GetDBServerIdentifier(connectionString);
        }

        public void AssertDBServerIsCompatible(string connectionString, string dbServerIdentifier)
        {
            dbBackup.AssertDBServerIsCompatible(connectionString, dbServerIdentifier);
        }

        protected virtual void AssertIsCompatible(string backupFileName, string connectionString)
        {
            using (var dbZippedStream = File.OpenRead(backupFileName))
            {
                var zipFile = new ZipFile(dbZippedStream){UseZip64 = UseZip64.Dynamic};
                AssertDBVersionAndProductAreValid(backupFileName, zipFile);
                AssertDBServerVersionIsValid(connectionString, zipFile);
            }
        }

        private void AssertDBServerVersionIsValid(string connectionString, ZipFile zipFile)
        {
            // An archive without a .db marker skips the server check; only the .dat marker is
            // mandatory.
            var entry = zipFile.Cast<ZipEntry>().SingleOrDefault(x => x.Name.EndsWith(".db"));
            if (entry == null)
                return;

            // Removing .db from the entry name gives back the identifier that Create wrote.
            var dbServerIdentifier = entry.Name.Replace(".db", "");
            
            dbBackup.AssertDBServerIsCompatible(connectionString, dbServerIdentifier);
        }

        private void AssertDBVersionAndProductAreValid(string backupFileName, ZipFile zipFile)
        {
            var entry = zipFile.Cast<ZipEntry>().SingleOrDefault(x => x.Name.EndsWith(".dat"));
            if (entry == null)
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_BACKUP_NO_METADATA, Path.GetFileName(backupFileName)));

            // For example, Name_2.1.0.dat splits into Name and 2.1.0.dat, giving version 2.1.0.
            // With 2.0.5 installed, that backup is refused as newer; equal or older versions pass.
            var data = entry.Name.Split('_');
            var productName = data[0]; // ApplicationName
            var backupVersion = new Version(data[1].Replace(".dat", "")); // Release

            if (productName != systemEnvironment.ProductName)
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_PRODUCT_NAME_BACKUP, productName));

            var installedVersion = new Version(systemEnvironment.ApplicationVersion);
            if (backupVersion > installedVersion)
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_PRODUCT_VERSION_BACKUP, backupVersion));
        }

        public string FileExtension
        {
            // The inner extension plus z, for example bakz for bak. This is the extension that
            // compressed archives carry.
            get { return "{0}z".F(dbBackup.FileExtension); }
        }
    }
}
