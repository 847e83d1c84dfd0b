/*
 * Defines the bus messages for inventory actions: confirm and unconfirm, plus duplicate, edit,
 * delete and a check run before deleting. Confirm and unconfirm send and return a whole
 * InventoryForEditionDTO. Duplicate, edit, delete and the delete check name the inventory only by
 * an integer Id that starts at 0. Each constructor that sets a member gives it an empty DTO, zero
 * or false, so a freshly built message has no null members until a caller assigns one.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages;

/// <summary>
/// The confirm, unconfirm and delete requests are marked IsBlocking; their responses and the other
/// messages are not.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class ConfirmInventoryRequest : AbstractMessage
{
	public ConfirmInventoryRequest()
	{
		Inventory = new InventoryForEditionDTO();
	}

	public InventoryForEditionDTO Inventory { get; set; }
}

[TypeScriptMessage]
public class ConfirmInventoryResponse : AbstractMessage
{
	public ConfirmInventoryResponse()
	{
		Inventory = new InventoryForEditionDTO();
	}

	public InventoryForEditionDTO Inventory { get; set; }
}


[TypeScriptMessage(IsBlocking = true)]
public class UnConfirmInventoryRequest : AbstractMessage
{
	public UnConfirmInventoryRequest()
	{
		Inventory = new InventoryForEditionDTO();
	}

	public InventoryForEditionDTO Inventory { get; set; }
}

[TypeScriptMessage]
public class UnConfirmInventoryResponse : AbstractMessage
{
	public UnConfirmInventoryResponse()
	{
		Inventory = new InventoryForEditionDTO();
	}

	public InventoryForEditionDTO Inventory { get; set; }
}

[TypeScriptMessage]
public class DuplicateInventoryRequest : SystemManagement.Messages.DuplicateRequest<InventoryForEditionDTO>
{
	public DuplicateInventoryRequest()
	{
		// Id starts at 0, and the caller supplies the real one; the property overrides the base
		// Id.
		Id = 0;
	}

	public override int Id { get; set; }
}

[TypeScriptMessage]
public class DuplicateInventoryResponse : SystemManagement.Messages.DuplicateResponse<InventoryForEditionDTO>
{
	public DuplicateInventoryResponse()
	{
		Data = new InventoryForEditionDTO();
	}

	public override InventoryForEditionDTO Data { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class DeleteInventoryRequest : SystemManagement.Messages.DeleteRequest<InventoryInListDTO>
{
	public DeleteInventoryRequest()
	{
		Id = 0;
	}

	public override int Id { get; set; }
}

[TypeScriptMessage]
public class DeleteInventoryResponse : SystemManagement.Messages.DeleteResponse<InventoryInListDTO>
{
	/// <summary>
	/// Declares nothing of its own, so any result fields come from
	/// DeleteResponse&lt;InventoryInListDTO&gt;.
	/// </summary>
	public DeleteInventoryResponse()
	{
	}
}

[TypeScriptMessage]
public class EditInventoryRequest : SystemManagement.Messages.EditRequest<InventoryForEditionDTO>
{
	public EditInventoryRequest()
	{
		Id = 0;
	}

	public override int Id { get; set; }
}

[TypeScriptMessage]
public class EditInventoryResponse : SystemManagement.Messages.EditResponse<InventoryForEditionDTO>
{
	public EditInventoryResponse()
	{
		Data = new InventoryForEditionDTO();
	}

	public override InventoryForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class CanDeleteInventoryRequest : AbstractMessage
{
	public CanDeleteInventoryRequest()
	{
		Id = 0;
	}

	public int Id { get; set; }
}

[TypeScriptMessage]
public class CanDeleteInventoryResponse : AbstractMessage
{
	public CanDeleteInventoryResponse()
	{
		// The defaults are not deletable with an empty Reason, so a response left unfilled reads
		// as a refusal rather than a permission.
		CanBeDeleted = false;
		Reason = "";
	}

	public bool CanBeDeleted { get; set; }

	public string Reason { get; set; }
}
