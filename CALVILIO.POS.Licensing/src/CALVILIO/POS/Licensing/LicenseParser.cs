using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Licensing
{
    /// <summary>
    /// Reads the fields of a licence document: an authorization element whose details hold the
    /// serial, the optional expirationDate (dd/MM/yyyy) and licensingMode, the owner, and either a
    /// bundle (name attribute, module elements with name and devices attributes), a single
    /// features/module with its features/devices, or, for a regular licence, maxPos. A missing
    /// required node throws.
    /// </summary>
    internal static class LicenseParser
    {
        private const string Details = "/authorization/details/";

        public static bool IsBundle(XmlDocument doc)
        {
            return doc.SelectSingleNode(Details + "bundle") != null;
        }

        public static string GetBundleName(XmlDocument doc)
        {
            return ((XmlElement)doc.SelectSingleNode(Details + "bundle")).GetAttribute("name");
        }

        public static LicenseModule[] GetBundleModules(XmlDocument doc)
        {
            return doc.SelectNodes(Details + "bundle/module")
                .Cast<XmlElement>()
                .Select(x => new LicenseModule(x.GetAttribute("name"), int.Parse(x.GetAttribute("devices"), CultureInfo.InvariantCulture)))
                .ToArray();
        }

        /// <summary>
        /// A regular licence is the point-of-sale licence itself; one naming a feature module is a
        /// module licence.
        /// </summary>
        public static bool IsRegular(XmlDocument doc)
        {
            return doc.SelectSingleNode(Details + "features/module") == null;
        }

        public static string GetModuleName(XmlDocument doc)
        {
            var module = doc.SelectSingleNode(Details + "features/module");
            if (module != null) return module.InnerText;

            return License.IsSerialDemo(GetSerial(doc)) ? "DEMO" : "POS";
        }

        public static string GetSerial(XmlDocument doc)
        {
            return doc.SelectSingleNode(Details + "serial").InnerText;
        }

        public static DateTime? GetExpirationDate(XmlDocument doc)
        {
            var node = doc.SelectSingleNode(Details + "expirationDate");
            if (node == null) return null;

            return DateTime.ParseExact(node.InnerText, "dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A licence without expiration date is perpetual; one with it is temporary unless it says
        /// it is a subscription.
        /// </summary>
        public static LicensingMode GetLicensingMode(XmlDocument doc, DateTime? expirationDate)
        {
            if (expirationDate == null) return LicensingMode.Perpetual;

            var mode = doc.SelectSingleNode(Details + "licensingMode");
            return mode != null && string.Equals(mode.InnerText.Trim(), LicensingMode.Subscription.ToString(), StringComparison.OrdinalIgnoreCase)
                ? LicensingMode.Subscription
                : LicensingMode.Temporary;
        }

        public static int GetDevices(XmlDocument doc)
        {
            var devices = doc.SelectSingleNode(Details + "features/devices") ?? doc.SelectSingleNode(Details + "maxPos");
            return int.Parse(devices.InnerText, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A licence without owner element has the empty owner.
        /// </summary>
        public static LicenseOwner GetOwner(XmlDocument doc)
        {
            var owner = doc.SelectSingleNode(Details + "owner");
            return owner == null ? new LicenseOwner() : ReadOwner(owner);
        }

        /// <summary>
        /// Reads an owner element; a missing field reads as empty.
        /// </summary>
        public static LicenseOwner ReadOwner(XmlNode owner)
        {
            string Field(string name) => owner.SelectSingleNode(name)?.InnerText.Trim() ?? string.Empty;

            return new LicenseOwner(
                Field("fiscalName"),
                Field("businessName"),
                Field("cif"),
                new Address(Field("street"), Field("city"), Field("region"), Field("zipCode")),
                Field("contact"),
                Field("phone"),
                Field("email"),
                Field("web"),
                Field("businessType"));
        }
    }
}
