/*
 * Request for one product as sold under a given price list, and the response that returns it as a
 * ProductForSaleDTO. Both are protobuf-net contracts on the bus.
 */
#region Imports

using ProtoBuf;
using CALVILIO.POS.Bus.Common.Messages;

#endregion

namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages
{
    #region Get Salable Product by Id from PriceList

    [ProtoContract]
    public class GetSaleableProductAsMainByIdRequest : AbstractMessage
    {
        #region Construct

        /// <summary>
        /// Both ids start at zero, which is their unset value.
        /// </summary>
        public GetSaleableProductAsMainByIdRequest()
        { 
		    this.ProductId = 0;
            this.PriceListId = 0;
	    }

        #endregion
        
        #region ProductId
        [ProtoMember(1)]
        public int ProductId
        {
            get;
            set;
        }
        #endregion

        #region PriceListId
        [ProtoMember(2)]
        public int PriceListId
        {
            get;
            set;
        }
        #endregion
    }

    [ProtoContract]
    public class GetSaleableProductAsMainByIdResponse : AbstractMessage
    {
        #region Construct

        public GetSaleableProductAsMainByIdResponse()
	    {
		    // The product starts as an empty object, so a reply read without tag 1 still has a
		    // non-null Product.
		    this.Product = new CALVILIO.POS.Bus.Sales.Catalogue.DTOs.ProductForSaleDTO();
	    }

        #endregion
        #region Product
        [ProtoMember(1)]
        public CALVILIO.POS.Bus.Sales.Catalogue.DTOs.ProductForSaleDTO Product
        {
            get;
            set;
        }
        #endregion
    }

    #endregion
}
