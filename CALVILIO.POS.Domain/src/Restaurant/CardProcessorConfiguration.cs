/*
 * Enables or disables card processing and optionally points at a settings file, which must be of
 * the card processor type. A shared Null instance reports disabled with no file and ignores
 * writes. Equality needs the same runtime type, settings file and flag.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class CardProcessorConfiguration
    {
        /// <summary>
        /// The base constructor writes settingsFile directly and sets Enabled through the property,
        /// which dispatches to this no-op override, so Null always reads false and null.
        /// </summary>
        private class NullCardProcessorConfiguration : CardProcessorConfiguration
        {
            public override SettingsFile SettingsFile
            {
                get
                {
                    return null;
                }
                set { }
            }

            public override bool Enabled
            {
                get
                {
                    return false;
                }
                set { }
            }
        };

        public CardProcessorConfiguration()
        {
            this.Enabled = false;
            this.settingsFile = null;
        }

        public virtual bool Enabled { get; set;}

        private SettingsFile settingsFile;
        public virtual SettingsFile SettingsFile
        {
            get { return this.settingsFile; }
            set
            {
                // Null is allowed and means no file; any other value must report Type
                // CardProcessor, so a CashControl file fails here.
                Check.Require(value == null || value.Type == SettingsFileType.CardProcessor 
                    , "No se puede establecer una configuración que no sea de CardProcessor");
                this.settingsFile = value;
            }
        }

        public static readonly CardProcessorConfiguration Null = new NullCardProcessorConfiguration();

        protected bool Equals(CardProcessorConfiguration other)
        {
            // Settings files go through the static object.Equals, so two null files match.
            return Equals(this.settingsFile, other.settingsFile) && this.Enabled == other.Enabled;
        }

        public override bool Equals(object obj)
        {
            if (null == obj)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((CardProcessorConfiguration)obj);
        }

        public override int GetHashCode()
        {
            return ((this.settingsFile != null ? this.settingsFile.GetHashCode() : 0) * 397) ^ this.Enabled.GetHashCode();
        }
    }


}
