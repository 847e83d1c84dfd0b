/*
 * Models one installed license: serial, machine, owner, product name, licensed modules with device
 * counts, licensing mode and an optional expiration date. Instances come only from Classic (one
 * module) or Bundle (several modules). Both go through a private constructor that checks the
 * serial, machine, owner and modules, and how mode pairs with expiration date. Expiry is judged
 * against SystemTime.Today on every read, and Invalidate forces it by moving the date into the
 * past. Equality and hashing use the serial alone, which lets LicenseContainer replace a license
 * with a newer copy of the same serial.
 */
using System;
using System.Linq;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Licensing;

namespace CALVILIO.POS.Licensing
{
    public class License
    {
        public const int DEMO_DAYS = 30;
        public const string DEMO_SERIAL = "00000-00000-00000-00000-00000";
        /// <summary>
        /// Built anew on every read. It is the demo license document, with its serial equal to
        /// DEMO_SERIAL and a signature element, and it serves as the Value of LicenseContent.DEMO.
        /// </summary>
        public static string DEMO_CONTENT { 
            get
            {
                return "<authorization>" +
                       "<details>" +
                       "<serial>00000-00000-00000-00000-00000</serial>" +
                       "<machine>ANY</machine>" +
                       "<application>Agora Restaurant</application>" +
                       "<customer>CALVILIO MICROELECTRONICS - DEMO</customer>" +
                       "<maxPos>1</maxPos>" +
                       "<maxPda>1</maxPda>" +
                       "</details>" +
                       "<signature>TfFlJCvP5JgePMu+3qvU1l65K2Yrn/mgxGCHB5I/FJrLEWHJDORnEUDFvkhdO153jed+Bwj88PprOc0EZ7Iw1a/J06MqisZ6DbFmGigz4LAdTchMPkIaxoiVrDThll4vlBjs08huglNiAACGB6SdIic6jkHQ6Uia/fEkcQCLRac=</signature>" +
                       "</authorization>";
            } 
        }
        /// <summary>
        /// Modules that may sit in a lite installation. IsLiteCompatible is true only when every
        /// module of a license appears in this list.
        /// </summary>
        private static readonly string[] LICENSED_MODULES_ALLOWED_IN_LITE = { 
            "POSLite",
            "MyAgora", 
            "Attendance",
            "SmartMenu",
            "SystemUpgrade",
            "SystemUpgradeLite"
        };

        /// <summary>
        /// Far-past date written by Invalidate. It makes IsExpired true for any later current date,
        /// perpetual licenses included.
        /// </summary>
        public static readonly DateTime INVALIDATED_LICENSE_EXPIRATION_DATE = new DateTime(1900, 1, 1);

        private readonly LicenseOwner owner;
        private readonly string machine;
        /// <summary>
        /// Not readonly, because Invalidate changes it after construction.
        /// </summary>
        private DateTime? expirationDate;
        private readonly string product;
        private readonly LicenseModule[] modules;
        private readonly LicensingMode licensingMode;

        private readonly string serial;

        private readonly bool isBundle;

        /// <summary>
        /// The check ties module "DEMO" and DEMO_SERIAL together both ways: "DEMO" with any other
        /// serial fails, and so does DEMO_SERIAL with any other module. The product name is the
        /// module name, and the license gets one module with the given device count.
        /// </summary>
        public static License Classic(string serial, string machine, LicenseOwner owner, string module, int devices, LicensingMode licensingMode, DateTime? expirationDate)
        {
            Check.Require(module == "DEMO" == (serial == DEMO_SERIAL), "La licencia DEMO y el serial DEMO tienen que usarse siempre juntos");

            return new License(module, serial, machine, owner, new[] { new LicenseModule(module, devices) }, licensingMode, expirationDate, false);    
        }

        /// <summary>
        /// The name becomes the product, and the module array is kept as given, with no check for
        /// duplicate names. GetCount adds up duplicates.
        /// </summary>
        public static License Bundle(string name, string serial, string machine, LicenseOwner owner, LicenseModule[] modules, LicensingMode licensingMode, DateTime? expirationDate)
        {
            return new License(name, serial, machine, owner, modules, licensingMode, expirationDate, true);
        }

        private License(string product, string serial, string machine, LicenseOwner owner, LicenseModule[] modules, LicensingMode licensingMode, DateTime? expirationDate, bool isBundle)
        {
            Check.Require(!string.IsNullOrEmpty(serial), "El número de serie no puede ser vacío");
            Check.Require(!string.IsNullOrEmpty(machine), "El machine id no puede ser vacío");
            Check.Require(owner != null, "Owner no puede ser null");
            Check.Require(modules != null && modules.Any(), "La licencia debe contener algún módulo");
            Check.Require(!string.IsNullOrEmpty(product), "La licencia debe tener un nombre");
            // Because && binds tighter than ||, this accepts exactly two shapes: a date with
            // Temporary or Subscription mode, or no date with Perpetual mode. For example,
            // Temporary without a date fails, and so does Perpetual with a date.
            Check.Require(
                expirationDate != null
                && licensingMode.IsIn(LicensingMode.Temporary, LicensingMode.Subscription) || expirationDate == null 
                && licensingMode == LicensingMode.Perpetual, 
                "La fecha de caducidad debe ser != null si es temporal o de subscripción");

            this.product = product;
            this.owner = owner;
            this.machine = machine;
            this.serial = serial;
            this.modules = modules;
            this.expirationDate = expirationDate;
            this.licensingMode = licensingMode;
            this.isBundle = isBundle;
        }      

        public string Serial
        {
            get { return this.serial; }
        }

        public string Machine
        {
            get { return this.machine; }
        }

        public LicenseOwner Owner
        {
            get { return this.owner; }
        }

        public string Product
        {
            get { return product; }
        }

        public LicensingMode LicensingMode
        {
            get { return licensingMode; }
        }

        public DateTime? ExpirationDate
        {
            get { return expirationDate; }
        }

        public bool IsDemo
        {
            get { return IsSerialDemo(this.serial); }
        }

        public bool IsExpired
        {
            // Re-evaluated against today's date on each read, so a license can become expired
            // while the program runs.
            get { return IsExpiredDate(SystemTime.Today(), expirationDate); }
        }

        public bool IsBundle
        {
            get { return isBundle; }
        }

        public bool IsLite
        {
            get
            {
                // Every module must be named POSLite, so a license mixing POSLite with any other
                // module is not lite. The constructor rules out an empty array, so All cannot
                // succeed on nothing.
                return this.modules.All(x => x.Name == "POSLite");
            }
        }

        public bool IsLiteCompatible
        {
            get
            {
                return this.modules.All(m => m.Name.IsIn(LICENSED_MODULES_ALLOWED_IN_LITE));
            }
        }

        public bool Contains(string module)
        {
            return modules.Any(x => x.Name == module);
        }

        public LicenseModule[] Modules
        {
            get { return modules; }
        }

        public int GetCount(string module)
        {
            // Adds the quantities of every module with that exact, case-sensitive name. For
            // example, modules POS 2 and POS 3 give 5, and a name that is absent gives 0.
            return modules.Where(x => x.Name == module).Sum(m => m.Quantity);
        }

        public static bool IsExpiredDate(DateTime currentDate, DateTime? expirationDate)
        {
            // A null date never expires. The comparison is strict, so a current date equal to the
            // expiration date still counts as valid.
            return expirationDate != null && currentDate > expirationDate;
        }

        public void Invalidate()
        {
            this.expirationDate = License.INVALIDATED_LICENSE_EXPIRATION_DATE;
        }

        public static bool IsSerialDemo(string serial)
        {
            return serial == DEMO_SERIAL;
        }

        /// <summary>
        /// Compares serials only, so two licenses with the same serial but different modules or
        /// dates are equal. List.Contains and Enumerable.Except in LicenseContainer depend on this.
        /// </summary>
        public override bool Equals(object obj)
        {
            License license = obj as License;

            return license != null && Object.Equals(this.Serial, license.Serial);
        }

        public override int GetHashCode()
        {
            // Hashes the serial alone, which keeps it consistent with Equals. The constructor
            // rules out a null or empty serial.
            return this.Serial.GetHashCode() * 397;
        }
    }
}
