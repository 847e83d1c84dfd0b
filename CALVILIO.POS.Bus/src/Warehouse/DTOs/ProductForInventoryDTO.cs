using System;
using System.Linq;
using CALVILIO.Common;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    [ProtoContract]
    public class ProductForInventoryDTO : IWithIdentity
    {
        public ProductForInventoryDTO()
        {
            Id = 0;
            Name = "";
            FamilyName = "";
            // The parameterless form leaves Barcodes and BarcodeSummary both empty, consistent
            // with each other.
            Barcodes = new String[0];
            BarcodeSummary = String.Empty;
            HasLotControl = false;
            HasSerialNumberControl = false;
            IsSoldBySizeAndColor = false;
            PLU = "";
        }

        /// <summary>
        /// barcodeSummary must not be null, since it is split here. Barcodes is derived from it
        /// only once; setting either property later does not update the other.
        /// </summary>
        public ProductForInventoryDTO(int id, String name, String familyName, String barcodeSummary, bool hasLotControl,
            bool hasSerialNumberControl, bool isSoldBySizeAndColor, String plu)
        {
            Id = id;
            Name = name;
            FamilyName = familyName;
            BarcodeSummary = barcodeSummary;
            // Splits on commas, drops empty entries, then trims each: "123, 456,,789" gives 123,
            // 456 and 789. An entry of only spaces survives the split and trims to an empty
            // string.
            var barcodes = barcodeSummary.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
            Barcodes = barcodes.Select(x => x.Trim()).ToArray();
            HasLotControl = hasLotControl;
            HasSerialNumberControl = hasSerialNumberControl;
            IsSoldBySizeAndColor = isSoldBySizeAndColor;
            PLU = plu;
        }

        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public String Name { get; set; }

        [ProtoMember(3)]
        public String FamilyName { get; set; }

        [ProtoMember(4)]
        public string[] Barcodes { get; set; }

        [ProtoMember(5)]
        public String BarcodeSummary { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has lot control.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has lot control; otherwise, <c>false</c>.
        /// </value>
        [ProtoMember(6)]
        public bool HasLotControl { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has serial number control.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has serial number control; otherwise, <c>false</c>.
        /// </value>
        [ProtoMember(7)]
        public bool HasSerialNumberControl { get; set; }

        [ProtoMember(8)]
        public bool IsSoldBySizeAndColor { get; set; }

        [ProtoMember(9)]
        public String PLU { get; set; }
    }
}
