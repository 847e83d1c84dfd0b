/*
 * Holds the settings that Program deserializes from the JSON file named by --config-file.
 * EnvironmentChecker reads them to decide which devices to open and how.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.NativeBridge
{
    public class Configuration
    {
        public bool UseCustomerDisplay { get; set; }
        public bool UseScale { get; set; }
        public SerialPortConfigurationDTO CustomerDisplayPortConfiguration { get; set; }
        public SerialPortConfigurationDTO ScalePortConfiguration { get; set; }
        public bool UseCashControl { get; set; }
        public InstallationType InstallationType { get; set; }
        public bool UseCardProcessor { get; set; }
        /// <summary>
        /// Raw XML text handed to the cash control settings store, read only when UseCashControl is
        /// true.
        /// </summary>
        public string XmlCashControlSettings { get; set; }
        public string XmlCardProcessorSettings { get; set; }
        public bool UseFingerprintReader { get; set; }
        /// <summary>
        /// The port the bridge server listens on. It is also used to ask an earlier instance to
        /// close.
        /// </summary>
        public int NativeBridgePort { get; set; }
        public string Skin { get; set; }
        public string LanguageCode { get; set; }
        public UserFingerprintDTO[] Fingerprints { get; set; }
    }
}
