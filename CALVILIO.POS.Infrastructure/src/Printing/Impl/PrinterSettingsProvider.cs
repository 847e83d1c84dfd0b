/*
 * Supplies PrinterSettings per printer name, looked up through an AutoDictionary whose factory is
 * MaybeLoadFromDisk. The factory looks for "<printer>.charmap" in the application's templates
 * folder. If that file is missing, it returns default settings. Otherwise it parses the XML: the
 * first map element gives optional code page, encoding and wake-up delay attributes; char elements
 * give character-to-bytes mappings; an optional setup-sequence element gives setup text. These
 * values build a CharMapTranslator, which is wrapped in the returned PrinterSettings together with
 * the setup text and delay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Xml.Linq;
using CALVILIO.Common.System;
using CALVILIO.POS.Infrastructure.Printing;
using CALVILIO.POS.Common;
using log4net;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
    public class PrinterSettingsProvider : IPrinterSettingsProvider
    {
        private readonly ILog log;
        private readonly IFileSystem fileSystem;
        private readonly ISystemEnvironment environment;
        private readonly AutoDictionary<string, PrinterSettings> cache;

        public PrinterSettingsProvider(IFileSystem fileSystem, ISystemEnvironment environment, ILog log)
        {
            this.fileSystem = fileSystem;
            this.log = log;
            this.environment = environment;
            // Load only reads this dictionary; settings come from MaybeLoadFromDisk.
            cache = new AutoDictionary<string, PrinterSettings>(MaybeLoadFromDisk);
        }

        public PrinterSettings Load(string printer)
        {
            return cache[printer];
        }

        #region private methods

        private PrinterSettings MaybeLoadFromDisk(string printer)
        {
            var mapFile = GetMapFile(printer);

            // A missing file is not an error. It yields default settings and no log entry.
            if (!fileSystem.ExistsFile(mapFile))
            {
                return new PrinterSettings();
            }

            log.InfoFormat("Cargando charmap para impresora '{0}'", printer);

            return CreateFromFile(mapFile);
        }

        private PrinterSettings CreateFromFile(string mapFile)
        {
            // Malformed XML makes Parse throw, and nothing here catches it.
            var doc = XDocument.Parse(fileSystem.ReadAllText(mapFile));

            var charMap = GetMap(doc);
            var codePage = GetPrinterCodePage(doc);
            var encoding = GetEncoding(doc);
            var setupSequence = GetSetupSequence(doc);
            var wakeUpDelay = GetWakeUpDelay(doc);

            var translator = new CharMapTranslator(codePage, encoding, charMap);

            return new PrinterSettings(setupSequence, wakeUpDelay, translator);
        }

        private TimeSpan GetWakeUpDelay(XDocument doc)
        {
            // First() throws if the file has no map element. A value of "250" gives 250 ms, and a
            // missing attribute gives zero.
            var wakeUpDelay = doc.Descendants("map").First().Attribute("wake-up-delay-ms");
            var delay = TimeSpan.Zero;
            if (wakeUpDelay != null)
            {
                delay = TimeSpan.FromMilliseconds(int.Parse(wakeUpDelay.Value));
            }
            return delay;
        }

        private Dictionary<Char, byte[]> GetMap(XDocument doc)
        {
            // Only the first character of "from" is used. Two chars with the same first character
            // make ToDictionary throw, and an empty "from" throws on [0].
            return doc.Descendants("char").Select(x => new
            {
                From = x.Attribute("from").Value[0],
                To = GetBytes(x.Attribute("to-bytes"))
            }).ToDictionary(x => x.From, x => x.To);
        }

        private static byte[] GetBytes(XAttribute attribute)
        {
            // A value such as "27, 116" yields {27, 116}. Each part must parse as a byte from 0 to
            // 255.
            return attribute.Value.Split(',').Select(b => byte.Parse(b.Trim())).ToArray();
        }

        private static Encoding GetEncoding(XContainer doc)
        {
            var encodingAttr = doc.Descendants("map").First().Attribute("encoding");
            // Used when the attribute is absent. An unknown encoding name makes GetEncoding throw.
            Encoding result = DefaultCharTranslator.DEFAULT_ENCODING;
            if (encodingAttr != null)
            {
                result = Encoding.GetEncoding(encodingAttr.Value);
            }

            return result;
        }

        private static string GetSetupSequence(XDocument doc)
        {
            // Only the first setup-sequence element counts. Its text is trimmed, and an empty
            // string is used when it is absent.
            var seqElement = doc.Descendants("setup-sequence").FirstOrDefault();
            var seq = "";
            if (seqElement != null)
            {
                seq = seqElement.Value.Trim();
            }

            return seq;
        }

        private static byte GetPrinterCodePage(XContainer doc)
        {
            var spCodeAttr = doc.Descendants("map").First().Attribute("printer-code-page");
            // 19 is used when the attribute is absent. A present value must parse as a byte.
            byte spCode = 19;
            if (spCodeAttr != null)
            {
                spCode = byte.Parse(spCodeAttr.Value);
            }

            return spCode;
        }

        private string GetMapFile(string printer)
        {
            // A printer named "Kitchen" maps to "<application
            // location>/templates/Kitchen.charmap". The name is used verbatim.
            return Path.Combine(Path.Combine(environment.ApplicationLocation, "templates"), string.Format("{0}.charmap", printer));
        }

        #endregion
    }
}
