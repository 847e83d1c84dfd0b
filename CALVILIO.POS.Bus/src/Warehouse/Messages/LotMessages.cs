/*
 * Defines the bus messages for lots: create, edit, delete, save and validate. Each builds on a
 * generic base from SystemManagement.Messages, typed by LotForEditionDTO, or by LotInListDTO for
 * delete. Save and validate requests carry the lot itself in Data, while edit and delete carry
 * only an Id that starts at 0. Validation answers with a NotificationDTO rather than a lot.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class CreateLotRequest : CreateRequest<LotForEditionDTO>
{
	/// <summary>
	/// Adds no members, so the request is just the typed CreateRequest&lt;LotForEditionDTO&gt;.
	/// </summary>
	public CreateLotRequest() { }
}

[TypeScriptMessage]
public class CreateLotResponse : CreateResponse<LotForEditionDTO>
{
	public CreateLotResponse() { Data = new LotForEditionDTO(); }
	public override LotForEditionDTO Data { get; set; }
}


[TypeScriptMessage]
public class EditLotRequest : EditRequest<LotForEditionDTO>
{
	public EditLotRequest() { Id = 0; }
	public override int Id { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class DeleteLotRequest : DeleteRequest<LotInListDTO>
{
	public DeleteLotRequest() { Id = 0; }
	public override int Id { get; set; }
}

[TypeScriptMessage]
public class DeleteLotResponse : DeleteResponse<LotInListDTO>
{
	public DeleteLotResponse() { }
}

[TypeScriptMessage]
public class EditLotResponse : EditResponse<LotForEditionDTO>
{
	public EditLotResponse() { Data = new LotForEditionDTO(); }
	public override LotForEditionDTO Data { get; set; }
}


[TypeScriptMessage(IsBlocking = true)]
public class SaveLotRequest : SaveRequest<LotForEditionDTO>
{
	public SaveLotRequest() { Data = new LotForEditionDTO(); }

	public override LotForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class SaveLotResponse : SaveResponse<LotForEditionDTO>
{
	/// <summary>
	/// The save reply adds nothing to SaveResponse&lt;LotForEditionDTO&gt;; unlike the production
	/// and purchase saves, it declares no Data of its own.
	/// </summary>
	public SaveLotResponse() { }
}

//VALIDATE
[TypeScriptMessage(IsBlocking = true)]
public class ValidateLotRequest : ValidateRequest<LotForEditionDTO>
{
	public ValidateLotRequest() { Data = new LotForEditionDTO(); }

	public override LotForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class ValidateLotResponse : ValidateResponse<LotForEditionDTO>
{
	/// <summary>
	/// Notification starts as a new NotificationDTO, so a reader never meets null on a reply built
	/// here.
	/// </summary>
	public ValidateLotResponse() { Notification = new NotificationDTO(); }

	public override NotificationDTO Notification { get; set; }
}
