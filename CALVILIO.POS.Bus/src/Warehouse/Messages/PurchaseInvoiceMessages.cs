/*
 * Defines the bus messages for purchase invoices: list, create, save, duplicate, delete and edit,
 * plus three request and response pairs that save, get and delete an invoice's attachments. The
 * core operations reuse generic bases from SystemManagement.Messages, typed by
 * PurchaseInvoiceInListDTO for list and delete and by PurchaseInvoiceForEditionDTO for the rest.
 * The attachment messages derive from AbstractMessage directly and tie each AttachmentDTO to an
 * invoice through PurchaseInvoiceId, which starts at 0. Constructors set arrays to empty ones and
 * DTO members to new instances, so none of these starts null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages;


[TypeScriptMessage(IsBlocking = true)]
public class GetAllPurchaseInvoicesRequest : GetAllRequest<PurchaseInvoiceInListDTO>
{
	public GetAllPurchaseInvoicesRequest() { }
}

[TypeScriptMessage]
public class GetAllPurchaseInvoicesResponse : GetAllResponse<PurchaseInvoiceInListDTO>
{
	/// <summary>
	/// The list response starts with an empty All array, so an unfilled reply has zero invoices
	/// rather than null.
	/// </summary>
	public GetAllPurchaseInvoicesResponse() { All = []; }
	public override PurchaseInvoiceInListDTO[] All { get; set; }
}

[TypeScriptMessage]
public class CreatePurchaseInvoiceRequest : CreateRequest<PurchaseInvoiceForEditionDTO>
{
	public CreatePurchaseInvoiceRequest() { }
}

[TypeScriptMessage]
public class CreatePurchaseInvoiceResponse : CreateResponse<PurchaseInvoiceForEditionDTO>
{
	public CreatePurchaseInvoiceResponse() { Data = new PurchaseInvoiceForEditionDTO(); }
	public override PurchaseInvoiceForEditionDTO Data { get; set; }
}


[TypeScriptMessage(IsBlocking = true)]
public class SavePurchaseInvoiceRequest : SaveRequest<PurchaseInvoiceForEditionDTO>
{
	public SavePurchaseInvoiceRequest() { Data = new PurchaseInvoiceForEditionDTO(); }

	public override PurchaseInvoiceForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class SavePurchaseInvoiceResponse : SaveResponse<PurchaseInvoiceForEditionDTO>
{
	/// <summary>
	/// Unlike the production save, this reply returns the invoice in Data, declared without
	/// override, so it is this class's own member rather than a replacement of a base one.
	/// </summary>
	public SavePurchaseInvoiceResponse() { Data = new PurchaseInvoiceForEditionDTO(); }
	public PurchaseInvoiceForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class DuplicatePurchaseInvoiceRequest : DuplicateRequest<PurchaseInvoiceForEditionDTO>
{
	public DuplicatePurchaseInvoiceRequest() { Id = 0; }
	public override int Id { get; set; }
}

[TypeScriptMessage]
public class DuplicatePurchaseInvoiceResponse : DuplicateResponse<PurchaseInvoiceForEditionDTO>
{
	public DuplicatePurchaseInvoiceResponse() { Data = new PurchaseInvoiceForEditionDTO(); }
	public override PurchaseInvoiceForEditionDTO Data { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class DeletePurchaseInvoiceRequest : DeleteRequest<PurchaseInvoiceInListDTO>
{
	public DeletePurchaseInvoiceRequest() { Id = 0; }
	public override int Id { get; set; }
}

[TypeScriptMessage]
public class DeletePurchaseInvoiceResponse : DeleteResponse<PurchaseInvoiceInListDTO>
{
	public DeletePurchaseInvoiceResponse() { }
}

[TypeScriptMessage]
public class EditPurchaseInvoiceRequest : EditRequest<PurchaseInvoiceForEditionDTO>
{
	public EditPurchaseInvoiceRequest() { Id = 0; }
	public override int Id { get; set; }
}

[TypeScriptMessage]
public class EditPurchaseInvoiceResponse : EditResponse<PurchaseInvoiceForEditionDTO>
{
	public EditPurchaseInvoiceResponse() { Data = new PurchaseInvoiceForEditionDTO(); }
	public override PurchaseInvoiceForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class SavePurchaseInvoiceAttachmentRequest : AbstractMessage
{
	public SavePurchaseInvoiceAttachmentRequest()
	{
		// The caller sets both the invoice id and the attachment; the defaults are 0 and an empty
		// AttachmentDTO.
		PurchaseInvoiceId = 0;
		Attachment = new AttachmentDTO();
	}

	public int PurchaseInvoiceId { get; set; }

	public AttachmentDTO Attachment { get; set; }
}

[TypeScriptMessage]
public class SavePurchaseInvoiceAttachmentResponse : AbstractMessage
{
	public SavePurchaseInvoiceAttachmentResponse() { }
}

[TypeScriptMessage]
public class GetPurchaseInvoiceAttachmentRequest : AbstractMessage
{
	public GetPurchaseInvoiceAttachmentRequest()
	{
		// Only the invoice id is sent; the attachments come back as an array in the response.
		PurchaseInvoiceId = 0;
	}

	public int PurchaseInvoiceId { get; set; }
}

[TypeScriptMessage]
public class GetPurchaseInvoiceAttachmentResponse : AbstractMessage
{
	public GetPurchaseInvoiceAttachmentResponse()
	{
		// Empty by default, so a reply with no attachments still has a non-null Attachments.
		Attachments = [];
	}

	public AttachmentDTO[] Attachments { get; set; }
}

[TypeScriptMessage]
public class DeletePurchaseInvoiceAttachmentRequest : AbstractMessage
{
	public DeletePurchaseInvoiceAttachmentRequest()
	{
		// Delete sends the full AttachmentDTO alongside the invoice id, not just an id for the
		// attachment.
		PurchaseInvoiceId = 0;
		Attachment = new AttachmentDTO();
	}

	public int PurchaseInvoiceId { get; set; }

	public AttachmentDTO Attachment { get; set; }
}

[TypeScriptMessage]
public class DeletePurchaseInvoiceAttachmentResponse : AbstractMessage
{
	/// <summary>
	/// Carries no fields, so the reply only signals that the request was answered.
	/// </summary>
	public DeletePurchaseInvoiceAttachmentResponse() { }
}
