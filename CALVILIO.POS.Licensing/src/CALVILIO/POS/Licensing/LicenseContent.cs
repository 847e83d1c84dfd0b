/*
 * Holds a parsed license document before it becomes a License: product name, modules, serial,
 * owner, licensing mode and the document text. CreateFromXml loads the XML, asks LicenseParser
 * whether it is a bundle, and fills the fields through the matching private builder. The static
 * DEMO content is the only other instance. The expiration date is read only to work out the
 * licensing mode and is not stored. The content kind is private and is exposed through IsBundle
 * and IsModule.
 */
using System.Linq;
using System.Xml;
using CALVILIO.POS.Common.Licensing;

namespace CALVILIO.POS.Licensing
{
    public class LicenseContent
    {
        /// <summary>
        /// Demo content: one DEMO module with int.MaxValue devices, the demo serial and document,
        /// Temporary mode and an empty owner. Its owner therefore never conflicts with another
        /// license's owner.
        /// </summary>
        public static readonly LicenseContent DEMO = 
            new LicenseContent("DEMO", 
                new[] { new LicenseModule("DEMO", int.MaxValue) }, 
                License.DEMO_SERIAL, 
                License.DEMO_CONTENT, 
                LicensingMode.Temporary, 
                new LicenseOwner(), 
                ContentType.Regular);

        private readonly string serial;
        private readonly string value;
        private readonly LicensingMode licensingMode;
        private readonly LicenseOwner owner;
        private readonly string product;
        private readonly LicenseModule[] modules;

        private LicenseContent(string product, LicenseModule[] modules, string serial, string value, LicensingMode licensingMode, LicenseOwner owner, ContentType type)
        {
            this.product = product;
            this.serial = serial;
            this.value = value;
            this.modules = modules;
            this.owner = owner;
            this.licensingMode = licensingMode;
            this.type = type;
        }

        public string Serial
        {
            get { return this.serial; }
        }

        public string Value
        {
            get { return this.value; }
        }

        public LicensingMode LicensingMode
        {
            get { return licensingMode; }
        }

        public bool IsDemo
        {
            get { return License.IsSerialDemo(this.serial); }
        }

        public bool IsLite
        {
            get
            {
                return this.Modules.All(x => x.Name == LicenseModules.POSLite);
            }
        }

        /// <summary>
        /// Set once by the constructor. Bundle shows through IsBundle and Module through IsModule,
        /// while Regular shows through neither.
        /// </summary>
        private enum ContentType
        {
            Regular,
            Module,
            Bundle
        }
        private readonly ContentType type;

        public bool IsBundle
        {
            get { return this.type == LicenseContent.ContentType.Bundle; }
        }

        public bool IsModule
        {
            get { return this.type == LicenseContent.ContentType.Module; }
        }

        public LicenseModule[] Modules
        {
            get { return modules; }
        }

        public string Product
        {
            get { return product; }
        }

        public LicenseOwner Owner
        {
            get { return this.owner;}
        }

        public static LicenseContent CreateFromXml(string xmlContent)
        {
            XmlDocument doc = new XmlDocument();
            // LoadXml throws XmlException on malformed text, so such input never produces a
            // content object.
            doc.LoadXml(xmlContent);

            return LicenseParser.IsBundle(doc) ? CreateFromXmlBundle(doc) : CreateFromXmlLicense(doc);
        }

        private static LicenseContent CreateFromXmlLicense(XmlDocument doc)
        {
            string module = LicenseParser.GetModuleName(doc);
            string serial = LicenseParser.GetSerial(doc);
            var expirationDate = LicenseParser.GetExpirationDate(doc);
            // The mode is derived from the parsed expiration date, and the date itself is then
            // dropped.
            var licensingMode = LicenseParser.GetLicensingMode(doc, expirationDate);
            var devices = LicenseParser.GetDevices(doc);
            var owner = LicenseParser.GetOwner(doc);
            var contentType = LicenseParser.IsRegular(doc) ? ContentType.Regular : ContentType.Module;

            // The product name equals the module name, and the content has exactly one module.
            // Value stores doc.OuterXml written back from the loaded document, not the caller's
            // string.
            return new LicenseContent(module, new[] { new LicenseModule(module, devices) }, serial, doc.OuterXml, licensingMode, owner, contentType);
        }

        private static LicenseContent CreateFromXmlBundle(XmlDocument doc)
        {
            var modules = LicenseParser.GetBundleModules(doc);
            var serial = LicenseParser.GetSerial(doc);
            var expirationDate = LicenseParser.GetExpirationDate(doc);
            var licensingMode = LicenseParser.GetLicensingMode(doc, expirationDate);
            var owner = LicenseParser.GetOwner(doc);

            // Bundle content always gets ContentType.Bundle. The product name comes from the
            // bundle name and the module list from the document.
            return new LicenseContent(LicenseParser.GetBundleName(doc), modules, serial, doc.OuterXml, licensingMode, owner, ContentType.Bundle);
        }

    }
}
