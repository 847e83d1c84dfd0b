/*
 * Sends a batch of serial-number movements and gets a list of serial numbers back. Both arrays
 * start empty, so neither message exposes null after construction.
 */
using ProtoBuf;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    #region AddSerialNumberMovementsRequest
    [ProtoContract]
    public class AddSerialNumberMovementsRequest : AbstractMessage
    {
        public AddSerialNumberMovementsRequest()
            : base()
        {
            this.Movements = new SerialNumberMovementDTO[0];
        }

        #region Movements
        [ProtoMember(1)]
        public SerialNumberMovementDTO[] Movements
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region AddSerialNumberMovementsResponse
    [ProtoContract]
    public class AddSerialNumberMovementsResponse : AbstractMessage
    {
        public AddSerialNumberMovementsResponse()
            : base()
        {
            // The response returns serial numbers as plain strings, not the movement DTOs that
            // were sent.
            this.SerialNumbers = new string[0];
        }

        #region SerialNumbers
        [ProtoMember(1)]
        public string[] SerialNumbers
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

}
