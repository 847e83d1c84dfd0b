/*
 * Product summary returned by the lot and serial-number product lookups. It holds the product's
 * id, name and family name, its barcodes both as an array and as one summary string, and whether
 * sale needs lot control. Every member gets a non-null default in the constructor.
 */
using ProtoBuf;
using CALVILIO.POS.Bus.Common.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    [ProtoContract]
    public class ProductForTraceabilityDTO
    {
        public ProductForTraceabilityDTO()
        {
            this.Id = 0;
            this.Name = string.Empty;
            this.FamilyName = string.Empty;
            // Barcodes and BarcodeSummary are set independently; nothing here builds the summary
            // from the array.
            this.Barcodes = new string[0];
            this.BarcodeSummary = string.Empty;
            this.HasLotControlOnSale = false;
        }

        #region Id
        [ProtoMember(1)]
        public int Id { get; set; }
        #endregion
        #region Name
        [ProtoMember(2)]
        public string Name { get; set; }
        #endregion
        #region FamilyName
        [ProtoMember(3)]
        public string FamilyName { get; set; }
        #endregion
        #region Barcode
        [ProtoMember(4)]
        public string[] Barcodes { get; set; }
        #endregion
        #region BarcodeSummarys
        [ProtoMember(5)]
        public string BarcodeSummary { get; set; }
        #endregion
        #region HasLotControlOnSale
        [ProtoMember(6)]
        public bool HasLotControlOnSale { get; set; }
        #endregion
    }
}
