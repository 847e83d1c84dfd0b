/*
 * Defines the bus messages for purchase orders: list, create, save, duplicate, delete and edit,
 * plus messages that save, get and delete an order's attachments. The core operations extend the
 * generic SystemManagement bases, typed by PurchaseOrderInListDTO for list and delete and by
 * PurchaseOrderForEditionDTO otherwise. The attachment messages are plain AbstractMessage types
 * that key each AttachmentDTO to an order through PurchaseOrderId, which starts at 0. Only the
 * list request adds fields of its own: a flag and an optional count.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetAllPurchaseOrdersRequest : GetAllRequest<PurchaseOrderInListDTO>
{
	public GetAllPurchaseOrdersRequest()
	{
		// The defaults are false and null, so a request built without changes sets neither option;
		// the handler decides how to read them.
		IgnoreDeliveredOrders = false;
		MaxOrders = null;
	}

	public bool IgnoreDeliveredOrders { get; set; }

	/// <summary>
	/// Nullable, unlike the flag, so having no value can be told apart from any number, including
	/// 0.
	/// </summary>
	public int? MaxOrders { get; set; }
}


[TypeScriptMessage]
public class GetAllPurchaseOrdersResponse : GetAllResponse<PurchaseOrderInListDTO>
{
	/// <summary>
	/// All starts empty, so the reply is non-null before the handler fills it.
	/// </summary>
	public GetAllPurchaseOrdersResponse() { All = []; }
	public override PurchaseOrderInListDTO[] All { get; set; }
}


[TypeScriptMessage]
public class CreatePurchaseOrderRequest : CreateRequest<PurchaseOrderForEditionDTO>
{
	public CreatePurchaseOrderRequest() { }
}

[TypeScriptMessage]
public class CreatePurchaseOrderResponse : CreateResponse<PurchaseOrderForEditionDTO>
{
	public CreatePurchaseOrderResponse() { Data = new PurchaseOrderForEditionDTO(); }
	public override PurchaseOrderForEditionDTO Data { get; set; }
}


[TypeScriptMessage(IsBlocking = true)]
public class SavePurchaseOrderRequest : SaveRequest<PurchaseOrderForEditionDTO>
{
	public SavePurchaseOrderRequest() { Data = new PurchaseOrderForEditionDTO(); }

	public override PurchaseOrderForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class SavePurchaseOrderResponse : SaveResponse<PurchaseOrderForEditionDTO>
{
	/// <summary>
	/// Returns the order in its own Data member, declared without override, as the purchase invoice
	/// save does.
	/// </summary>
	public SavePurchaseOrderResponse() { Data = new PurchaseOrderForEditionDTO(); }
	public PurchaseOrderForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class DuplicatePurchaseOrderRequest : DuplicateRequest<PurchaseOrderForEditionDTO>
{
	public DuplicatePurchaseOrderRequest() { Id = 0; }
	public override int Id { get; set; }
}

[TypeScriptMessage]
public class DuplicatePurchaseOrderResponse : DuplicateResponse<PurchaseOrderForEditionDTO>
{
	public DuplicatePurchaseOrderResponse() { Data = new PurchaseOrderForEditionDTO(); }
	public override PurchaseOrderForEditionDTO Data { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class DeletePurchaseOrderRequest : DeleteRequest<PurchaseOrderInListDTO>
{
	public DeletePurchaseOrderRequest() { Id = 0; }
	public override int Id { get; set; }
}

[TypeScriptMessage]
public class DeletePurchaseOrderResponse : DeleteResponse<PurchaseOrderInListDTO>
{
	public DeletePurchaseOrderResponse() { }
}

[TypeScriptMessage]
public class EditPurchaseOrderRequest : EditRequest<PurchaseOrderForEditionDTO>
{
	public EditPurchaseOrderRequest() { Id = 0; }
	public override int Id { get; set; }
}

[TypeScriptMessage]
public class EditPurchaseOrderResponse : EditResponse<PurchaseOrderForEditionDTO>
{
	public EditPurchaseOrderResponse() { Data = new PurchaseOrderForEditionDTO(); }
	public override PurchaseOrderForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class SavePurchaseOrderAttachmentRequest : AbstractMessage
{
	public SavePurchaseOrderAttachmentRequest()
	{
		// The order id defaults to 0 and the attachment to an empty DTO; the caller fills both.
		PurchaseOrderId = 0;
		Attachment = new AttachmentDTO();
	}

	public int PurchaseOrderId { get; set; }
	public AttachmentDTO Attachment { get; set; }
}

[TypeScriptMessage]
public class SavePurchaseOrderAttachmentResponse : AbstractMessage
{
	public SavePurchaseOrderAttachmentResponse() { }
}

[TypeScriptMessage]
public class GetPurchaseOrderAttachmentRequest : AbstractMessage
{
	public GetPurchaseOrderAttachmentRequest()
	{
		// Only the order id is sent; the reply's Attachments array starts empty.
		PurchaseOrderId = 0;
	}

	public int PurchaseOrderId { get; set; }
}

[TypeScriptMessage]
public class GetPurchaseOrderAttachmentResponse : AbstractMessage
{
	public GetPurchaseOrderAttachmentResponse()
	{
		// An empty array rather than null, so a caller can loop over the result even when nothing
		// was added.
		Attachments = [];
	}

	public AttachmentDTO[] Attachments { get; set; }
}

[TypeScriptMessage]
public class DeletePurchaseOrderAttachmentRequest : AbstractMessage
{
	public DeletePurchaseOrderAttachmentRequest()
	{
		// Delete passes the whole AttachmentDTO together with the order id, as the purchase
		// invoice version does.
		PurchaseOrderId = 0;
		Attachment = new AttachmentDTO();
	}

	public int PurchaseOrderId { get; set; }
	public AttachmentDTO Attachment { get; set; }
}
