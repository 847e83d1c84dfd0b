/*
 * Asks for the current stock of one product at one POS. The response returns an array of
 * CurrentStockDTO rather than a single figure, so more than one stock line can come back.
 */
using ProtoBuf;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    #region GetCurrentStockByProductInPosRequest
    [ProtoContract]
    public class GetCurrentStockByProductInPosRequest : AbstractMessage
    {
        public GetCurrentStockByProductInPosRequest() : base()
        {
            // Zero is the unset value for both ids.
            this.ProductId = 0;
            this.PosId = 0;
        }

        #region ProductId
        [ProtoMember(1)]
        public int ProductId
        {
            get;
            set;
        }
        #endregion
        #region PosId
        [ProtoMember(2)]
        public int PosId
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region GetCurrentStockByProductInPosResponse
    [ProtoContract]
    public class GetCurrentStockByProductInPosResponse : AbstractMessage
    {
        public GetCurrentStockByProductInPosResponse()
            : base()
        {
            // The array starts empty, so an answer with no stock lines reads as empty rather than
            // null.
            this.CurrentStock = new CurrentStockDTO[0];
        }
        #region CurrentStock
        [ProtoMember(1)]
        public CurrentStockDTO[] CurrentStock
        {
            get;
            set;
        }
        #endregion
    }
    #endregion
}
