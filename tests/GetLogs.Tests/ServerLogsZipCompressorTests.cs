/*
 * Checks that ServerLogsZipCompressor.ZipLogsFor collects a product's log files from its folder
 * under the user's application data into an in-memory zip returned as bytes, reporting progress
 * through a callback. One test checks which files go in and what they contain; the other checks
 * that the zip finishes while another thread keeps appending to a large log.
 */
using CALVILIO.POS.Server.Services.Impl;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace GetLogs.Tests
{
    public class ServerLogsZipCompressorTests
    {
        [Fact]
        public void Zips_the_log_files_of_the_product_folder_and_leaves_out_other_files()
        {
            // A GUID in the product name gives the test a folder of its own, so real logs are
            // never read or deleted.
            var product = "LogsTest" + Guid.NewGuid().ToString("N");
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "CALVILIO Microelectronics", product);
            Directory.CreateDirectory(folder);
            try
            {
                // The current log and a rotated copy ending in ".1" must both go in, and
                // settings.xml must be left out.
                File.WriteAllText(Path.Combine(folder, "server.log.txt"), "today");
                File.WriteAllText(Path.Combine(folder, "server.log.txt.1"), "yesterday");
                File.WriteAllText(Path.Combine(folder, "settings.xml"), "<settings/>");
                var progress = new List<string>();

                var zip = new ServerLogsZipCompressor().ZipLogsFor(product, progress.Add);

                using var archive = new ZipFile(new MemoryStream(zip));
                // Entries are keyed by bare file name, dropping any folder part stored in the
                // entry name, and read back so their text can be compared.
                var entries = archive.Cast<ZipEntry>().ToDictionary(
                    e => Path.GetFileName(e.Name),
                    e => new StreamReader(archive.GetInputStream(e)).ReadToEnd());
                // Sorting makes the check independent of the order of entries in the archive.
                Assert.Equal(new[] { "server.log.txt", "server.log.txt.1" }, entries.Keys.OrderBy(x => x));
                Assert.Equal("yesterday", entries["server.log.txt.1"]);
                // The progress line is matched exactly, leading spaces included, and counts the
                // two logs but not the settings file.
                Assert.Contains("  encontrados 2 ficheros de log.", progress);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void Zips_a_log_that_is_still_being_written()
        {
            var product = "LogsTest" + Guid.NewGuid().ToString("N");
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "CALVILIO Microelectronics", product);
            Directory.CreateDirectory(folder);
            var log = Path.Combine(folder, "server.log.txt");
            // 16 MiB of zeros make the read long enough to overlap with the writer's appends.
            File.WriteAllBytes(log, new byte[16 * 1024 * 1024]);
            var writing = true;
            var writer = Task.Run(() =>
            {
                // FileShare.ReadWrite keeps the file open for writing while still letting the
                // compressor open it.
                using var stream = new FileStream(log, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                var line = new byte[4096];
                // Volatile.Read makes the loop see the flag set by the test thread; each pass
                // appends 4096 bytes, flushes them and sleeps 1 ms, so the file keeps growing.
                while (Volatile.Read(ref writing)) { stream.Write(line, 0, line.Length); stream.Flush(); Thread.Sleep(1); }
            });
            try
            {
                var zipping = Task.Run(() => new ServerLogsZipCompressor().ZipLogsFor(product, _ => { }));

                // Zipping runs on its own task so that a 20-second wait can fail the test, rather
                // than hang it, if the read never ends.
                Assert.True(zipping.Wait(TimeSpan.FromSeconds(20)), "the zip never finished");
            }
            finally
            {
                // The writer is stopped and awaited before the folder is removed, so its stream is
                // closed first.
                Volatile.Write(ref writing, false);
                writer.Wait();
                Directory.Delete(folder, true);
            }
        }
    }
}
