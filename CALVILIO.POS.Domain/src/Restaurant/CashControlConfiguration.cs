/*
 * Follows the same pattern as the card-processor settings, for cash control. It has an Enabled
 * flag, a UseBlindOpening flag and an optional settings file restricted to the CashControl type,
 * plus a Null instance that reads false, false and null and ignores writes.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class CashControlConfiguration
    {
        private class NullCashControlConfiguration : CashControlConfiguration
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

            public override bool UseBlindOpening
            {
                get
                {
                    return false;
                }
                set { }
            }
        };

        /// <summary>
        /// Enabled and UseBlindOpening are assigned through virtual properties, so for Null these
        /// calls reach the no-op overrides; settingsFile bypasses the property and its type check,
        /// which null would pass anyway.
        /// </summary>
        public CashControlConfiguration()
        {
            this.Enabled = false;
            this.UseBlindOpening = false;
            this.settingsFile = null;
        }

        public virtual bool Enabled {get; set;}
        public virtual bool UseBlindOpening { get; set; }

        private SettingsFile settingsFile;
        public virtual SettingsFile SettingsFile
        {
            get { return this.settingsFile; }
            set 
            { 
                // Accepts null or a file whose Type is CashControl, so a CardProcessor file cannot
                // be swapped in.
                Check.Require(value == null || value.Type == SettingsFileType.CashControl
                    , "No se puede establecer una configuración que no sea de CashControl");
                this.settingsFile = value;
            }
        }

        public static readonly CashControlConfiguration Null = new NullCashControlConfiguration();

        protected bool Equals(CashControlConfiguration other)
        {
            return Equals(this.settingsFile, other.settingsFile) && this.Enabled == other.Enabled && this.UseBlindOpening == other.UseBlindOpening;
        }

        public override bool Equals(object obj)
        {
            if (null == obj)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact-type check means Null never equals a new instance, even though both read
            // false, false and null.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((CashControlConfiguration)obj);
        }

        public override int GetHashCode()
        {
            // Combines the file, Enabled and UseBlindOpening as ((file * 397) ^ Enabled) * 397 ^
            // UseBlindOpening; with no file, Enabled true and UseBlindOpening false, that is (0 ^
            // 1) * 397 ^ 0 = 397.
            return ((((this.settingsFile != null ? this.settingsFile.GetHashCode() : 0) * 397) ^ this.Enabled.GetHashCode()) * 397) ^ this.UseBlindOpening.GetHashCode();
        }
    }
}
