/*
 * Identifies a lot by Id and Number as a protobuf-net contract. Number starts as an empty string
 * rather than null.
 */
using ProtoBuf;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    [ProtoContract]
    public class LotInDocumentDTO
    {
        public LotInDocumentDTO()
        {
            this.Id = 0;
            this.Number = string.Empty;
        }

        #region Id
        [ProtoMember(1)]
        public int Id { get; set; }
        #endregion
        #region Number
        [ProtoMember(2)]
        public string Number { get; set; }
        #endregion
    }
}
