using CALVILIO.Common;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// List row for an action display profile, with the kind of point of sale it is for and its
    /// value button size.
    /// </summary>
    public class ActionDisplayProfileInListDTO : IWithIdentity
    {
        public ActionDisplayProfileInListDTO()
        {
            Id = 0;
            Name = string.Empty;
            Type = default(PosType);
            ValueButtonSize = ValueButtonSize.Small;
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public PosType Type { get; set; }
        public ValueButtonSize ValueButtonSize { get; set; }
    }
}
