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
            var product = "LogsTest" + Guid.NewGuid().ToString("N");
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "CALVILIO Microelectronics", product);
            Directory.CreateDirectory(folder);
            try
            {
                File.WriteAllText(Path.Combine(folder, "server.log.txt"), "today");
                File.WriteAllText(Path.Combine(folder, "server.log.txt.1"), "yesterday");
                File.WriteAllText(Path.Combine(folder, "settings.xml"), "<settings/>");
                var progress = new List<string>();

                var zip = new ServerLogsZipCompressor().ZipLogsFor(product, progress.Add);

                using var archive = new ZipFile(new MemoryStream(zip));
                var entries = archive.Cast<ZipEntry>().ToDictionary(
                    e => Path.GetFileName(e.Name),
                    e => new StreamReader(archive.GetInputStream(e)).ReadToEnd());
                Assert.Equal(new[] { "server.log.txt", "server.log.txt.1" }, entries.Keys.OrderBy(x => x));
                Assert.Equal("yesterday", entries["server.log.txt.1"]);
                Assert.Contains("  encontrados 2 ficheros de log.", progress);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
