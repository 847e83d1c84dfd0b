/*
 * A request with no fields asks for the serial-number stock summary. The response returns one
 * SerialNumberStockDTO per entry.
 */
using ProtoBuf;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    #region GetSerialNumbersStockRequest
    [ProtoContract]
    public class GetSerialNumbersStockRequest : AbstractMessage
    {
        public GetSerialNumbersStockRequest()
            : base()
        {
        }
    }
    #endregion

    #region GetSerialNumbersStockResponse
    [ProtoContract]
    public class GetSerialNumbersStockResponse : AbstractMessage
    {
        public GetSerialNumbersStockResponse()
            : base()
        {
            // The array starts empty, so the reply exposes an empty array instead of null when no
            // entries are read.
            this.SerialNumbers = new SerialNumberStockDTO[0];
        }

        #region SerialNumbers
        [ProtoMember(1)]
        public SerialNumberStockDTO[] SerialNumbers
        {
            get;
            set;
        }
        #endregion
    }
    #endregion
}
