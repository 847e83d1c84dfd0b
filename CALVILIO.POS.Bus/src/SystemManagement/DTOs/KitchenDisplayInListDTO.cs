using CALVILIO.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// List row for a kitchen display and its type.
    /// </summary>
    public class KitchenDisplayInListDTO : IWithIdentity
    {
        public KitchenDisplayInListDTO()
        {
            Id = 0;
            Name = string.Empty;
            Type = default(KitchenDisplayType);
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public KitchenDisplayType Type { get; set; }
    }
}
