/*
 * Parses a license XML document into its serial, module name and optional expiration date, and
 * keeps the raw XML as its value. The module name decides whether the content counts as a module,
 * and the serial decides whether it counts as demo.
 */
using System;
using System.Xml;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.Infrastructure.Licensing
{
    public class LicenseContent
    {
        /// <summary>
        /// A built-in demo content with an empty module name and no expiration date; because the
        /// name is empty, IsModule is false.
        /// </summary>
        public static readonly LicenseContent DEMO = new LicenseContent("", "00000-00000-00000-00000-00000",
                                                                        License.DEMO_CONTENT, null);

        private readonly string serial;
        private readonly string value;
        private readonly DateTime? expirationDate;
        private readonly string moduleName;

        public static LicenseContent CreateFromXml(string xmlContent)
        {
            var doc = new XmlDocument();
            // Malformed XML throws here before any field is read.
            doc.LoadXml(xmlContent);

            var name = GetModuleNameFromXml(doc);
            var serial = GetSerialFromXml(doc);
            var expirationDate = GetExpirationDateFromXml(doc);

            return new LicenseContent(name, serial, xmlContent, expirationDate);
        }

        private LicenseContent(string moduleName, string serial, string value, DateTime? expirationDate)
        {
            this.serial = serial;
            this.value = value;
            this.moduleName = moduleName;
            this.expirationDate = expirationDate;
        }

        public string Serial
        {
            get { return serial; }
        }

        public string Value
        {
            get { return value; }
        }

        public DateTime? ExpirationDate
        {
            get { return expirationDate; }
        }

        public bool IsModule
        {
            // True only for a non-empty name other than the three general names that
            // GetModuleNameFromXml can return.
            get { return !string.IsNullOrEmpty(moduleName) && !moduleName.IsIn("DEMO", "POS", "Unknown"); }
        }

        public bool IsDemo
        {
            get { return License.IsSerialDemo(serial); }
        }

        public string ModuleName
        {
            get { return moduleName; }
        }

        private static string GetModuleNameFromXml(XmlDocument doc)
        {
            // Resolution order: an explicit module node, then a demo serial, then a positive
            // maxPos, and otherwise "Unknown".
            var module = doc.SelectSingleNode("/authorization/details/features/module");
            if (module != null) return module.InnerText;

            if (License.IsSerialDemo(GetSerialFromXml(doc))) return "DEMO";

            // This is reached only without a module node and without a demo serial; a missing
            // maxPos node or a non-numeric value makes parsing throw.
            var maxPos = doc.SelectSingleNode("/authorization/details/maxPos").InnerText;
            if (Convert.ToInt32(maxPos) > 0) return "POS";

            return "Unknown";
        }

        private static DateTime? GetExpirationDateFromXml(XmlDocument doc)
        {
            var node = doc.SelectSingleNode("/authorization/details/expirationDate");
            if (node == null) return null;

            // The text must be exactly day/month/four-digit year, read with the invariant culture,
            // or ParseExact throws.
            return DateTime.ParseExact(node.InnerText, "dd/MM/yyyy", global::System.Globalization.CultureInfo.InvariantCulture);
        }

        private static string GetSerialFromXml(XmlDocument doc)
        {
            // The serial node is required; without it this dereferences null and throws.
            return doc.SelectSingleNode("/authorization/details/serial").InnerText;
        }
    }
}
