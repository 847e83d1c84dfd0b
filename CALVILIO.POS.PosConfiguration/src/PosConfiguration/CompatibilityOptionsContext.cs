/*
 * Immutable holder for the four compatibility settings. The POS configuration presenter fills it
 * from its settings to open the compatibility dialog, and the dialog's Save builds a new one from
 * the edited controls.
 */
namespace CALVILIO.POS.PosConfiguration.PosConfiguration
{
    public class CompatibilityOptionsContext
    {
        public bool DisableHardwareAcceleration { get; }

        public bool FixTouchEvents{ get; }

        public bool OverrideRegionslSystemConfiguration { get; }

        /// <summary>
        /// Not validated here: the view passes the ISO code text box contents exactly as typed, so
        /// the value can be an empty string.
        /// </summary>
        public string RegionalISOCode { get; }

        public CompatibilityOptionsContext(
            bool disableHardwareAcceleration, 
            bool fixTouchEvents, 
            bool overrideRegionslSystemConfiguration, 
            string regionalISOCode)
        {
            DisableHardwareAcceleration = disableHardwareAcceleration;
            FixTouchEvents = fixTouchEvents;
            OverrideRegionslSystemConfiguration = overrideRegionslSystemConfiguration;
            RegionalISOCode = regionalISOCode;
        }
    }
}
