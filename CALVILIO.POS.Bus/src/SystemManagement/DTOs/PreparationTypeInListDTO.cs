using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// List row for a preparation type.
    /// </summary>
    public class PreparationTypeInListDTO : IWithIdentity
    {
        public PreparationTypeInListDTO()
        {
            Id = 0;
            Name = string.Empty;
        }

        public int Id { get; set; }
        public string Name { get; set; }
    }
}
