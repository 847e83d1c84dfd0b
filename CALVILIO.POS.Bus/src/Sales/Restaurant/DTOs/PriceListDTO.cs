using CALVILIO.Common;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    /// <summary>
    /// A price list as the point of sale sees it, and whether it is the default one of its sale
    /// center.
    /// </summary>
    [ProtoContract]
    public class PriceListDTO : IWithIdentity
    {
        public PriceListDTO()
        {
            Id = 0;
            Name = string.Empty;
            IsDefault = false;
        }

        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public bool IsDefault { get; set; }
    }
}
