/*
 * Defines the bus messages for productions: list all, create, save, duplicate, delete, edit and a
 * check run before deleting. List and delete use ProductionInListDTO, and the others use
 * ProductionForEditionDTO. Duplicate, delete, edit and the check identify a production by an
 * integer Id that starts at 0. A save answers with a list of low-stock warnings instead of the
 * saved production.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetAllProductionsRequest : GetAllRequest<ProductionInListDTO>
{
	public GetAllProductionsRequest() { }
}

[TypeScriptMessage]
public class GetAllproductionsResponse : GetAllResponse<ProductionInListDTO>
{
	/// <summary>
	/// All starts as an empty array, not null, so a caller can iterate a reply that was never
	/// filled.
	/// </summary>
	public GetAllproductionsResponse() { All = []; }
	public override ProductionInListDTO[] All { get; set; }
}

[TypeScriptMessage]
public class CreateProductionRequest : CreateRequest<ProductionForEditionDTO>
{
	public CreateProductionRequest() { }
}

[TypeScriptMessage]
public class CreateProductionResponse : CreateResponse<ProductionForEditionDTO>
{
	public CreateProductionResponse() { Data = new ProductionForEditionDTO(); }
	public override ProductionForEditionDTO Data { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class SaveProductionRequest : SaveRequest<ProductionForEditionDTO>
{
	public SaveProductionRequest() { Data = new ProductionForEditionDTO(); }

	public override ProductionForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class SaveProductionResponse : SaveResponse<ProductionForEditionDTO>
{
	/// <summary>
	/// Data here is an array of LowStockWarningDTO declared without override, so it is this class's
	/// own member rather than a replacement of a base one. It starts empty, meaning no warnings
	/// unless the handler adds some.
	/// </summary>
	public SaveProductionResponse() { Data = []; }
	public LowStockWarningDTO[] Data { get; set; }
}

[TypeScriptMessage]
public class DuplicateProductionRequest : DuplicateRequest<ProductionForEditionDTO>
{
	public DuplicateProductionRequest() { Id = 0; }

	public override int Id { get; set; }
}

[TypeScriptMessage]
public class DuplicateProductionResponse : DuplicateResponse<ProductionForEditionDTO>
{
	public DuplicateProductionResponse() { Data = new ProductionForEditionDTO(); }
	public override ProductionForEditionDTO Data { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class DeleteProductionRequest : DeleteRequest<ProductionInListDTO>
{
	public DeleteProductionRequest() { Id = 0; }
	public override int Id { get; set; }
}

[TypeScriptMessage]
public class DeleteProductionResponse : DeleteResponse<ProductionInListDTO>
{
	public DeleteProductionResponse() { }
}

[TypeScriptMessage]
public class EditProductionRequest : EditRequest<ProductionForEditionDTO>
{
	/// <summary>
	/// As with duplicate and delete, only the Id travels; the production itself comes back in the
	/// response's Data.
	/// </summary>
	public EditProductionRequest() { Id = 0; }
	public override int Id { get; set; }
}

[TypeScriptMessage]
public class EditProductionResponse : EditResponse<ProductionForEditionDTO>
{
	public EditProductionResponse() { Data = new ProductionForEditionDTO(); }
	public override ProductionForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class CanDeleteProductionRequest : AbstractMessage
{
	public CanDeleteProductionRequest()
	{
		Id = 0;
	}

	public int Id { get; set; }
}

[TypeScriptMessage]
public class CanDeleteProductionResponse : AbstractMessage
{
	public CanDeleteProductionResponse()
	{
		// Same defaults as the inventory check: false with an empty Reason, so an unfilled reply
		// refuses deletion.
		CanBeDeleted = false;
		Reason = string.Empty;
	}

	public bool CanBeDeleted { get; set; }

	public string Reason { get; set; }
}
