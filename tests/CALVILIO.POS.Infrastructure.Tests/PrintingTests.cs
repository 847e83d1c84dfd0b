/*
 * Tests the printing layer with real files, a spooler queue and image encoding. Printer settings
 * read a per-printer charmap file from the templates folder under the application location.
 * RawPrinter sends bytes through a named queue, EscPosPrinter turns a tagged document into printer
 * bytes, and ImageCommandBuilder turns a base64 PNG logo into a bit-image command. The
 * raw-printing test needs lpadmin and a CUPS spooler on the machine, and removes its queue in
 * finally.
 */
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net;
using System.Net.Sockets;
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
            // A random printer name keeps the file apart from other runs, and the same name with
            // "-without-map" has no file at all.
            var printer = "charmap-test-" + Guid.NewGuid().ToString("N");
            var mapFile = Path.Combine(folder, printer + ".charmap");
            Directory.CreateDirectory(folder);
            // The map sets code page 16 and windows-1252 as its encoding, and turns € into the
            // single byte 213.
            File.WriteAllText(mapFile, "<charmap><map printer-code-page=\"16\" encoding=\"windows-1252\"><char from=\"€\" to-bytes=\"213\" /></map></charmap>");
            try
            {
                var provider = new PrinterSettingsProvider(new FileSystem(), environment, LogManager.GetLogger(typeof(PrintingTests)));

                var translator = provider.Load(printer).CharTranslator;
                // A printer with no charmap file gets the default translator.
                var defaults = provider.Load(printer + "-without-map").CharTranslator;

                Assert.Equal(16, translator.PrinterCodePage);
                Assert.Equal(new byte[] { 213 }, translator.Translate('€'));
                // 'ñ' has no entry in the map, so it goes through windows-1252, where it is 0xF1.
                Assert.Equal(new byte[] { 0xF1 }, translator.Translate('ñ'));
                // The defaults have a code page and a byte for € of their own, different from
                // those the file sets.
                Assert.Equal(19, defaults.PrinterCodePage);
                Assert.Equal(new byte[] { 0xD5 }, defaults.Translate('€'));
            }
            finally
            {
                // Only the map file is removed, and the templates folder stays.
                File.Delete(mapFile);
            }
        }

        /// <summary>
        /// Printing to a named printer through the spooler (stubs/Winspool over CUPS): a raw queue
        /// whose device is a socket this test listens on receives the bytes unchanged.
        /// </summary>
        [Fact]
        public void Bytes_printed_raw_to_a_named_printer_reach_its_device_unchanged()
        {
            // This listener stands in for the printer's device, and port 0 lets the OS choose a
            // free port.
            var device = new TcpListener(IPAddress.Loopback, 0);
            device.Start();
            var queue = "raw-test-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // lpadmin -p creates the queue, -E enables it and lets it accept jobs, and -v sets its
            // device URI to the test's socket.
            Lpadmin($"-p {queue} -E -v socket://127.0.0.1:{((IPEndPoint)device.LocalEndpoint).Port}");
            try
            {
                var settings = new PrinterSettingsProvider(new FileSystem(), new SystemEnvironment(), LogManager.GetLogger(typeof(PrintingTests)));
                // Includes 0x00, 0xFF and bytes above 0x7F, so any text conversion on the way
                // would show up as a mismatch.
                var document = new byte[] { 0x1B, (byte)'@', (byte)'C', (byte)'a', 0xA4, (byte)'a', 0x00, 0xFF, 0x1D, (byte)'V', 0 };

                new RawPrinter(settings, LogManager.GetLogger(typeof(PrintingTests))).Print(queue, document);

                // The spooler connects to the device only after the job is queued, so up to 60
                // seconds are allowed for it.
                var connection = device.AcceptTcpClientAsync();
                Assert.True(connection.Wait(60000), "the queue sent nothing to its device");
                using (var stream = connection.Result.GetStream())
                using (var received = new MemoryStream())
                {
                    // CopyTo reads until the spooler closes the connection, so the whole job is
                    // compared, not just its first packet.
                    stream.CopyTo(received);
                    Assert.Equal(document, received.ToArray());
                }
            }
            finally
            {
                // lpadmin -x deletes the queue even when an assert above failed.
                Lpadmin("-x " + queue);
                device.Stop();
            }
        }

        private static void Lpadmin(string arguments)
        {
            // UseShellExecute false runs lpadmin as a plain process, and a non-zero exit code
            // fails the test.
            using (var process = Process.Start(new ProcessStartInfo("lpadmin", arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        [Fact]
        public void An_EscPos_document_turns_into_the_printer_commands_of_its_tags_and_text()
        {
            var settings = new PrinterSettingsProvider(new FileSystem(), new SystemEnvironment(), LogManager.GetLogger(typeof(PrintingTests)));
            var printer = new EscPosPrinter(new EscPosDocumentConverter(settings, new ImageCommandBuilder()), new RawPrinter(settings, LogManager.GetLogger(typeof(PrintingTests))));

            var bytes = printer.GetBytes("escpos-test-printer", "<b>Caña</b><cut/>");

            // The 19 here is the same code page the first test gets for a printer with no charmap
            // file. Each tag becomes its own command, and "Caña" stays four bytes between the
            // commands of <b> and </b>.
            Assert.Equal(new byte[] { 0x1B, (byte)'@', 0x1B, (byte)'t', 19, 0x1B, (byte)'!', 8, (byte)'C', (byte)'a', 0xA4, (byte)'a', 0x1B, (byte)'!', 0, 0x1D, (byte)'V', 0 }, bytes);
        }

        [Fact]
        public void A_logo_whose_width_is_not_a_multiple_of_eight_sends_the_dots_its_header_declares()
        {
            string logo;
            // A width of 10 dots needs two bytes across, which is 16 columns, so six of them are
            // padding.
            using (var image = new Bitmap(10, 8))
            using (var stream = new MemoryStream())
            {
                using (var graphics = Graphics.FromImage(image))
                    graphics.Clear(Color.White);
                // The only black dot is in column 9 of the top row.
                image.SetPixel(9, 0, Color.Black);
                image.Save(stream, ImageFormat.Png);
                logo = Convert.ToBase64String(stream.ToArray());
            }

            var bytes = new ImageCommandBuilder().GetPrintCommand(logo, false);

            // GS * x y: x bytes across and y down, then x * 8 columns of y bytes each; GS / 0 prints it.
            Assert.Equal(new byte[] { 0x1D, 0x2A, 2, 1 }, bytes.Take(4));
            Assert.Equal(new byte[] { 0x1D, 0x2F, 0x30 }, bytes.Skip(4 + 16));
            // With y = 1 each column is one byte, with the top row in its highest bit, so column 9
            // gives 0x80 at offset 4 + 9.
            Assert.Equal(0x80, bytes[4 + 9]);
        }

        [Fact]
        public void A_dark_grey_logo_pixel_prints_a_dot_and_a_light_grey_one_does_not()
        {
            string logo;
            using (var image = new Bitmap(8, 8))
            using (var stream = new MemoryStream())
            {
                using (var graphics = Graphics.FromImage(image))
                    graphics.Clear(Color.White);
                // A dark grey of 64 and a light grey of 200 fall on opposite sides of the
                // threshold that turns a pixel into a dot.
                image.SetPixel(0, 0, Color.FromArgb(64, 64, 64));
                image.SetPixel(1, 0, Color.FromArgb(200, 200, 200));
                image.Save(stream, ImageFormat.Png);
                logo = Convert.ToBase64String(stream.ToArray());
            }

            var bytes = new ImageCommandBuilder().GetPrintCommand(logo, false);

            // An 8 by 8 image is one byte across and one down, so byte 4 is column 0 and byte 5 is
            // column 1, each with the top row in its high bit.
            Assert.Equal(0x80, bytes[4]);
            Assert.Equal(0x00, bytes[4 + 1]);
        }
    }
}
