/*
 * Links a lot, given both by LotId and by LotNumber, and its product to a movement and to a source
 * record and line. All ids start at zero and the lot number as an empty string, so no member is
 * null after construction.
 */
using ProtoBuf;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    [ProtoContract]
    public class LotMovementDTO
    {
        public LotMovementDTO()
        {
            this.LotId = 0;
            this.ProductId = 0;
            this.LotNumber = "";
            this.SourceId = 0;
            this.SourceLineId = 0;
            this.MovementId = 0;
        }

        #region LotId
        [ProtoMember(1)]
        public int LotId { get; set; }
        #endregion
        #region ProductId
        [ProtoMember(2)]
        public int ProductId { get; set; }
        #endregion
        #region LotNumber
        [ProtoMember(3)]
        public string LotNumber { get; set; }
        #endregion
        #region SourceId
        [ProtoMember(4)]
        public int SourceId { get; set; }
        #endregion
        #region SourceLine
        /// <summary>
        /// The region is called SourceLine but the member is SourceLineId; tag 5 is what identifies
        /// it on the wire.
        /// </summary>
        [ProtoMember(5)]
        public int SourceLineId { get; set; }
        #endregion
        #region MovementId
        [ProtoMember(6)]
        public int MovementId { get; set; }
        #endregion
    }
}
