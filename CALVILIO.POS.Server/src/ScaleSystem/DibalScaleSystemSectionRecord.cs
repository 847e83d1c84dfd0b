/*
 * Renders one Dibal "ZS" section record for a given scale and section from a fixed template, and
 * compares records by scale number, section id and name.
 */
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.ScaleSystem
{
    public class DibalScaleSystemSectionRecord
    {
        /// <summary>
        /// The two-digit slots keep their width only for values from 0 to 99; for example, 3
        /// renders as "03" and 123 as "123". Slot {3} receives the section name, cut or padded to
        /// 20 characters.
        /// </summary>
        private const string ZS_SECTION_REGISTRY = "{0:D2}ZS{1:D2}{2:D2}{3}000                      000                                                  000                     ";

        public int ScaleNumber { get; set; }
        public int SectionId { get; set; }
        public string SectionName { private get; set; }

        /// <summary>
        /// The arguments match the template's placeholders in order: the scale number twice, then
        /// the section id, then the name. SectionName must not be null.
        /// </summary>
        public string GetFileContent()
        {
            return string.Format(ZS_SECTION_REGISTRY.F(ScaleNumber, 
                                                       ScaleNumber,
                                                       SectionId, 
                                                       SectionName.PadRight(20).Substring(0, 20)));
        }

        protected bool Equals(DibalScaleSystemSectionRecord other)
        {
            return ScaleNumber == other.ScaleNumber && 
                   SectionId == other.SectionId && 
                   string.Equals(SectionName, other.SectionName);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((DibalScaleSystemSectionRecord) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The int fields seed the hash directly, and unchecked lets the 397
                // multiplications wrap.
                var hashCode = ScaleNumber;
                hashCode = (hashCode * 397) ^ SectionId;
                hashCode = (hashCode * 397) ^ (SectionName != null ? SectionName.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
