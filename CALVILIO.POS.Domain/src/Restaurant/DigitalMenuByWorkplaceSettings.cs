/*
 * Immutable link between a workplace and a digital menu, both identified by global id strings,
 * plus free-form additional information; equality compares all three strings.
 */
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class DigitalMenuByWorkplaceSettings
    {
        private readonly string workplaceGlobalId;
        private readonly string digitalMenuGlobalId;
        private readonly string additionalInfo;

        /// <summary>
        /// Leaves all three fields null; the checks of the other constructor do not apply here.
        /// </summary>
        public DigitalMenuByWorkplaceSettings()
        {
        }

        /// <summary>
        /// Both ids must be non-empty, while the additional information may be empty but not null.
        /// </summary>
        public DigitalMenuByWorkplaceSettings(string workplaceGlobalId, string digitalMenuGlobalId, string additionalInfo)
        {
            Check.Require(!string.IsNullOrEmpty(workplaceGlobalId), "workplaceId != null");
            Check.Require(!string.IsNullOrEmpty(digitalMenuGlobalId), "digitalMenuId != null");
            Check.Require(additionalInfo != null, "La información adicional no puede ser nula");

            this.workplaceGlobalId = workplaceGlobalId;
            this.digitalMenuGlobalId = digitalMenuGlobalId;
            this.additionalInfo = additionalInfo;
        }

        public string WorkplaceGlobalId { get { return workplaceGlobalId; } }
        public string DigitalMenuGlobalId { get { return digitalMenuGlobalId; } }
        public string AdditionalInfo { get { return additionalInfo; } }

        public override string ToString()
        {
            return "Configuración de carta digital por local/" + workplaceGlobalId + ":" + digitalMenuGlobalId;
        }

        /// <summary>
        /// String == is ordinal and case-sensitive, so ids that differ only in letter case make
        /// different settings.
        /// </summary>
        protected bool Equals(DigitalMenuByWorkplaceSettings other)
        {
            return workplaceGlobalId == other.workplaceGlobalId && digitalMenuGlobalId == other.digitalMenuGlobalId && additionalInfo == other.additionalInfo;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires identical runtime types, so an instance of a derived class never equals a
            // base instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((DigitalMenuByWorkplaceSettings)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (workplaceGlobalId != null ? digitalMenuGlobalId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (digitalMenuGlobalId != null ? digitalMenuGlobalId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (additionalInfo != null ? additionalInfo.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
