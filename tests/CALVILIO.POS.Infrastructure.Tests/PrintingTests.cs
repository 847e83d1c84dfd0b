using System.Text;
using CALVILIO.Common.System.Impl;
using CALVILIO.POS.Infrastructure.Printing.Impl;
using CALVILIO.POS.Infrastructure.System.Impl;
using log4net;
using Xunit;

namespace CALVILIO.POS.Infrastructure.Tests
{
    public class PrintingTests
    {
        [Fact]
        public void A_printer_charmap_file_sets_its_code_page_and_maps_its_characters_while_others_use_its_encoding()
        {
            var environment = new SystemEnvironment();
            var folder = Path.Combine(environment.ApplicationLocation, "templates");
            var printer = "charmap-test-" + Guid.NewGuid().ToString("N");
            var mapFile = Path.Combine(folder, printer + ".charmap");
            Directory.CreateDirectory(folder);
            File.WriteAllText(mapFile, "<charmap><map printer-code-page=\"16\" encoding=\"windows-1252\"><char from=\"€\" to-bytes=\"213\" /></map></charmap>");
            try
            {
                var provider = new PrinterSettingsProvider(new FileSystem(), environment, LogManager.GetLogger(typeof(PrintingTests)));

                var translator = provider.Load(printer).CharTranslator;
                var defaults = provider.Load(printer + "-without-map").CharTranslator;

                Assert.Equal(16, translator.PrinterCodePage);
                Assert.Equal(new byte[] { 213 }, translator.Translate('€'));
                Assert.Equal(new byte[] { 0xF1 }, translator.Translate('ñ'));
                Assert.Equal(19, defaults.PrinterCodePage);
                Assert.Equal(new byte[] { 0xD5 }, defaults.Translate('€'));
            }
            finally
            {
                File.Delete(mapFile);
            }
        }
    }
}
