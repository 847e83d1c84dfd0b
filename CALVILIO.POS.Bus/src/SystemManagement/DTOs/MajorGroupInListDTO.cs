using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// List row for a major group.
    /// </summary>
    public class MajorGroupInListDTO : IWithIdentity
    {
        public MajorGroupInListDTO()
        {
            Id = 0;
            Name = string.Empty;
        }

        public int Id { get; set; }
        public string Name { get; set; }
    }
}
