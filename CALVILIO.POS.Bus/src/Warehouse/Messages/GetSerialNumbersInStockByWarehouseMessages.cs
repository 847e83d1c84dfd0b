/*
 * Asks which serial numbers of a product are in stock in a warehouse up to a given date. The
 * response returns the matching serial numbers as strings.
 */
using System;
using ProtoBuf;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{	
	#region GetSerialNumbersInStockByWarehouseRequest
	[ProtoContract]
	public class GetSerialNumbersInStockByWarehouseRequest : AbstractMessage
	{
		public GetSerialNumbersInStockByWarehouseRequest() : base()
		{
			this.ProductId = 0;
			this.WarehouseId = 0;
			// DateTime.MinValue is the unset value for UpTo.
			this.UpTo = DateTime.MinValue;
		}
		#region ProductId
		[ProtoMember(1)]
		public Int32 ProductId
		{
			get;
			set;
		}
		#endregion

		#region UpTo
		[ProtoMember(2)]
		public DateTime UpTo
		{
			get;
			set;
		}
		#endregion

		#region WarehouseId
		/// <summary>
		/// WarehouseId takes tag 3, the slot PosId holds in the POS query, so the two requests
		/// share a layout apart from that field.
		/// </summary>
		[ProtoMember(3)]
		public Int32 WarehouseId
		{
			get;
			set;
		}
		#endregion
	}
	#endregion
	
	#region GetSerialNumbersInStockByWarehouseResponse
	[ProtoContract]
	public class GetSerialNumbersInStockByWarehouseResponse : AbstractMessage
	{
		public GetSerialNumbersInStockByWarehouseResponse() : base()
		{
			// The array starts empty, so the reply never exposes null after construction.
			this.SerialNumbers = new String[0];
		}
	
		#region SerialNumbers
        [ProtoMember(1)]
        public String[] SerialNumbers
        {
            get;
            set;
        }
        #endregion
	}
	#endregion
}
