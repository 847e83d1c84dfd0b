/*
 * Names a report body by its description and file name, with value equality over those two
 * strings.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class RdlBodyDTO
    {
        public RdlBodyDTO()
        {
            Description = "";
            FileName = "";
        }

        public string Description { get; set; }
        public string FileName { get; set; }

        public bool Equals(RdlBodyDTO other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Both strings must match ordinally. Two nulls count as equal, but null and an empty
            // string do not.
            return Equals(other.Description, Description) && Equals(other.FileName, FileName);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The type is checked exactly, so an instance of a subclass never equals an
            // RdlBodyDTO.
            if (obj.GetType() != typeof(RdlBodyDTO)) return false;
            return Equals((RdlBodyDTO)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Example: a null Description and a null FileName give 0*397 ^ 0 = 0.
                return ((Description != null ? Description.GetHashCode() : 0)*397) ^ (FileName != null ? FileName.GetHashCode() : 0);
            }
        }
    }
}
