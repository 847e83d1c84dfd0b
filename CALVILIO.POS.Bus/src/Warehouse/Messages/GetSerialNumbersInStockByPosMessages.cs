/*
 * Asks which serial numbers of a product are in stock at a POS up to a given date. The response
 * returns them as strings.
 */
using System;
using ProtoBuf;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{	
	#region GetSerialNumbersInStockByPosRequest
	[ProtoContract]
	public class GetSerialNumbersInStockByPosRequest : AbstractMessage
	{
		public GetSerialNumbersInStockByPosRequest() : base()
		{
			this.ProductId = 0;
			this.PosId = 0;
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
		/// <summary>
		/// Tags are ProductId 1, UpTo 2 and PosId 3, which differs from the order in the
		/// constructor; the tags alone fix the wire layout.
		/// </summary>
		[ProtoMember(2)]
		public DateTime UpTo
		{
			get;
			set;
		}
		#endregion

		#region PosId
		[ProtoMember(3)]
		public int PosId
		{
			get;
			set;
		}
		#endregion
	}
	#endregion
	
	#region GetSerialNumbersInStockByPosResponse
	[ProtoContract]
	public class GetSerialNumbersInStockByPosResponse : AbstractMessage
	{
		public GetSerialNumbersInStockByPosResponse() : base()
		{
			// The array starts empty, so a reply with no serial numbers reads as empty rather than
			// null.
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
