/*
 * Request and response pairs for a smart menu payment service and its delivery, take-away and
 * table-order channels. Every message here is TypeScript-marked, and each request other than the
 * status query and the table-order request is flagged IsBlocking. Each response but the workplace
 * owner reply holds a SmartMenuPaymentStatusDTO created in its constructor, so Status starts
 * non-null; the owner reply instead reports a success flag and error text.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.Messages
{
	[TypeScriptMessage]
	public class GetSmartMenuPaymentStatusRequest : AbstractMessage
	{
		public GetSmartMenuPaymentStatusRequest() { }
	}

	[TypeScriptMessage]
	public class GetSmartMenuPaymentStatusResponse : AbstractMessage
	{
		public SmartMenuPaymentStatusDTO Status { get; set; }
		public GetSmartMenuPaymentStatusResponse() 
		{
			Status = new SmartMenuPaymentStatusDTO();
		}
	}

	/// <summary>
	/// Field-less like the status query, but flagged IsBlocking.
	/// </summary>
	[TypeScriptMessage(IsBlocking = true)]
	public class ReconnectSmartMenuPaymentRequest : AbstractMessage
	{
		public ReconnectSmartMenuPaymentRequest() { }
	}

	[TypeScriptMessage]
	public class ReconnectSmartMenuPaymentResponse : AbstractMessage
	{
		public SmartMenuPaymentStatusDTO Status { get; set; }
		public ReconnectSmartMenuPaymentResponse()
		{
			Status = new SmartMenuPaymentStatusDTO();
		}
	}

	/// <summary>
	/// Carries no owner data; only the inherited sender and out-of-band fields travel.
	/// </summary>
	[TypeScriptMessage(IsBlocking = true)]
	public class SetSmartMenuWorkplaceOwnerRequest : AbstractMessage
	{
		public SetSmartMenuWorkplaceOwnerRequest() { }
	}

	/// <summary>
	/// Success starts false and ErrorMsg empty, so a reply never filled in reads as a failure with
	/// no message.
	/// </summary>
	[TypeScriptMessage]
	public class SetSmartMenuWorkplaceOwnerResponse : AbstractMessage
	{
		public bool Success { get; set; }
		public string ErrorMsg { get; set; }
		public SetSmartMenuWorkplaceOwnerResponse() 
		{
			Success = false;
			ErrorMsg = "";
		}
	}

	/// <summary>
	/// The four suspend and resume requests from here on are field-less and blocking; channel and
	/// action are told apart only by the message type.
	/// </summary>
	[TypeScriptMessage(IsBlocking = true)]
	public class SuspendDeliveryCommsRequest : AbstractMessage
	{
		public SuspendDeliveryCommsRequest() { }
	}

	[TypeScriptMessage]
	public class SuspendDeliveryCommsResponse : AbstractMessage
	{
		public SmartMenuPaymentStatusDTO Status { get; set; }
		public SuspendDeliveryCommsResponse() 
		{
			Status = new SmartMenuPaymentStatusDTO();
		}
	}

	[TypeScriptMessage(IsBlocking = true)]
	public class SuspendTakeAwayCommsRequest : AbstractMessage
	{
		public SuspendTakeAwayCommsRequest() { }
	}

	[TypeScriptMessage]
	public class SuspendTakeAwayCommsResponse : AbstractMessage
	{
		public SmartMenuPaymentStatusDTO Status { get; set; }
		public SuspendTakeAwayCommsResponse() 
		{
			Status = new SmartMenuPaymentStatusDTO();
		}
	}

	[TypeScriptMessage(IsBlocking = true)]
	public class ResumeDeliveryCommsRequest : AbstractMessage
	{
		public ResumeDeliveryCommsRequest() { }
	}

	[TypeScriptMessage]
	public class ResumeDeliveryCommsResponse : AbstractMessage
	{
		public SmartMenuPaymentStatusDTO Status { get; set; }
		public ResumeDeliveryCommsResponse() 
		{
			Status = new SmartMenuPaymentStatusDTO();
		}
	}

	[TypeScriptMessage(IsBlocking = true)]
	public class ResumeTakeAwayCommsRequest : AbstractMessage
	{
		public ResumeTakeAwayCommsRequest() { }
	}

	[TypeScriptMessage]
	public class ResumeTakeAwayCommsResponse : AbstractMessage
	{
		public SmartMenuPaymentStatusDTO Status { get; set; }
		public ResumeTakeAwayCommsResponse() 
		{
			Status = new SmartMenuPaymentStatusDTO();
		}
	}

	/// <summary>
	/// The only non-blocking change request, and the only request with data:
	/// TableOrderSaleCenterStatusDTO entries in an array that starts empty rather than null, one
	/// type for both suspend and resume.
	/// </summary>
	[TypeScriptMessage]
	public class SuspendOrResumeTableOrderRequest : AbstractMessage
	{
		public TableOrderSaleCenterStatusDTO[] Statuses { get; set; }
		public SuspendOrResumeTableOrderRequest() 
		{
			Statuses = [];
		}
	}

	/// <summary>
	/// Returns the same status DTO type as the channel suspend and resume replies.
	/// </summary>
	[TypeScriptMessage]
	public class SuspendOrResumeTableOrderResponse : AbstractMessage
	{
		public SmartMenuPaymentStatusDTO Status { get; set; }
		public SuspendOrResumeTableOrderResponse()
		{
			Status = new SmartMenuPaymentStatusDTO();
		}
	}
}
