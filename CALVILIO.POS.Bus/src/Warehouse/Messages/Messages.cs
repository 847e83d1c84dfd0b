/*
 * Defines the request and response messages of the warehouse area: stock-change and warehouse
 * close-out listing and editing, product lookups and exports, purchase-invoice emission and
 * inventory-count edits. Each class carries the TypeScriptMessage attribute. The stock-change and
 * close-out messages specialise generic bases such as GetAllRequest, CreateRequest and SaveRequest
 * with a list DTO or an edition DTO, and the rest derive directly from AbstractMessage. Per the
 * summaries below, the edition DTO returned by a create, edit or duplicate response is what the
 * editor later sends back in a save request. The using directives inside each namespace block
 * apply only to that block.
 */
using CALVILIO.POS.Common;
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;

    /// <summary>
    /// Declares no members of its own, so its content is only what AbstractMessage provides.
    /// </summary>
    [TypeScriptMessage]
    public class DeletePurchaseOrderAttachmentResponse : AbstractMessage
    { }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Warehouse.DTOs;
    using CALVILIO.POS.Bus.SystemManagement.Messages;

    /// <summary>
    /// Adds nothing to GetAllRequest; its generic argument StockChangeInListDTO ties it to stock
    /// changes and matches the element type of GetAllStockChangesResponse.All.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetAllStockChangesRequest : GetAllRequest<StockChangeInListDTO>
    { }

    [TypeScriptMessage]
    public class GetAllStockChangesResponse : GetAllResponse<StockChangeInListDTO>
    {
        /// <summary>
        /// Starts All as an empty array, so a handler that finds no stock changes can return the
        /// response as is and readers can iterate All without a null check.
        /// </summary>
        public GetAllStockChangesResponse()
        {
            All = [];
        }

        /// <summary>
        /// Overrides the base All with the concrete array type; for this to compile, the base
        /// property has to be virtual or abstract.
        /// </summary>
        public override StockChangeInListDTO[] All { get; set; }
    }

    /// <summary>
    /// Same shape as GetAllStockChangesRequest, with the same base type and the same DTO, so only
    /// the message class itself tells a request for the last losses apart from one for all stock
    /// changes.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetLastLossesRequest : GetAllRequest<StockChangeInListDTO>
    { }

    [TypeScriptMessage]
    public class GetLastLossesResponse : GetAllResponse<StockChangeInListDTO>
    {
        public GetLastLossesResponse()
        {
            All = [];
        }

        public override StockChangeInListDTO[] All { get; set; }
    }

    /// <summary>
    /// Unlike the two stock-change list requests above, this one is not marked IsBlocking.
    /// </summary>
    [TypeScriptMessage]
    public class GetAllPendingTransfersRequest : GetAllRequest<StockChangeInListDTO>
    { }

    [TypeScriptMessage]
    public class GetAllPendingTransfersResponse : GetAllResponse<StockChangeInListDTO>
    {
        public GetAllPendingTransfersResponse()
        {
            All = [];
        }

        public override StockChangeInListDTO[] All { get; set; }
    }

    /// <summary>
    /// Crear (sin duplicación):
    /// 1. Editor envía a server CreateStockChangeRequest.
    /// 2. Se genera StockChangeForEditionDTO y se envía en un CreateStockChangeResponse al editor.
    /// 3. El editor envía a server un SaveStockChangeRequest.
    /// </summary>
    [TypeScriptMessage]
    public class CreateStockChangeRequest : CreateRequest<StockChangeForEditionDTO>
    { }

    /// <summary>
    /// Carries the StockChangeForEditionDTO generated in step 2 of the create flow summarised
    /// above.
    /// </summary>
    [TypeScriptMessage]
    public class CreateStockChangeResponse : CreateResponse<StockChangeForEditionDTO>
    {
        public CreateStockChangeResponse()
        {
            // A default DTO is assigned here, so Data is not null even when a handler sets nothing
            // else.
            Data = new StockChangeForEditionDTO();
        }

        public override StockChangeForEditionDTO Data { get; set; }
    }

    /// <summary>
    /// Editar (sin duplicación):
    /// 1. Editor envía a server EditStockChangeRequest.
    /// 2. Se genera StockChangeForEditionDTO y se envía en un EditStockChangeResponse al editor.
    /// 3. El editor envía a server un SaveStockChangeRequest.
    /// 
    /// Grabar:
    /// 1. Editor envía a server un SaveStockChangeRequest.
    /// 2. Se devuelve SaveStockChangeResponse.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class SaveStockChangeRequest : SaveRequest<StockChangeForEditionDTO>
    {
        /// <summary>
        /// Data starts as a new StockChangeForEditionDTO. Following the flows above, the editor
        /// puts here the DTO it received from a create, edit or duplicate response.
        /// </summary>
        public SaveStockChangeRequest()
        {
            Data = new StockChangeForEditionDTO();
        }

        public override StockChangeForEditionDTO Data { get; set; }
    }

    [TypeScriptMessage]
    public class SaveStockChangeResponse : SaveResponse<StockChangeForEditionDTO>
    {
        public SaveStockChangeResponse()
        {
            Data = new StockChangeForEditionDTO();
        }

        public new StockChangeForEditionDTO Data { get; set; }
    }

    /// <summary>
    /// Duplicar (env compra):
    /// 1. Editor que va a duplicar envía a server un DuplicateStockChangeRequest.
    /// 2. Server genera StockChangeForEditionDTO y se envía al editor en un DuplicateStockChangeResponse.
    /// 3. El editor envía a server un SaveStockChangeRequest.
    /// </summary>
    [TypeScriptMessage]
    public class DuplicateStockChangeRequest : DuplicateRequest<StockChangeForEditionDTO>
    {
        /// <summary>
        /// Id starts at 0 until the sender sets it to the stock change to be duplicated.
        /// </summary>
        public DuplicateStockChangeRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    [TypeScriptMessage]
    public class DuplicateStockChangeResponse : DuplicateResponse<StockChangeForEditionDTO>
    {
        public DuplicateStockChangeResponse()
        {
            Data = new StockChangeForEditionDTO();
        }

        public override StockChangeForEditionDTO Data { get; set; }
    }

    /// <summary>
    /// Eliminar:
    /// 1. Editor envía a server el mensaje DeleteStockChangeRequest.
    /// 2. Se devuelve un DeleteStockChangeResponse.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class DeleteStockChangeRequest : DeleteRequest<StockChangeInListDTO>
    {
        /// <summary>
        /// Deletion is typed on the list DTO StockChangeInListDTO, while create, edit, save and
        /// duplicate use StockChangeForEditionDTO. The record is named only by Id, which starts at
        /// 0.
        /// </summary>
        public DeleteStockChangeRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    /// <summary>
    /// Adds nothing to DeleteResponse&lt;StockChangeInListDTO&gt;.
    /// </summary>
    [TypeScriptMessage]
    public class DeleteStockChangeResponse : DeleteResponse<StockChangeInListDTO>
    { }

    /// <summary>
    /// Step 1 of the edit flow summarised on SaveStockChangeRequest. Id selects the stock change to
    /// load and starts at 0.
    /// </summary>
    [TypeScriptMessage]
    public class EditStockChangeRequest : EditRequest<StockChangeForEditionDTO>
    {
        public EditStockChangeRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    /// <summary>
    /// Returns the edition DTO for the requested Id. In the edit flow, the editor sends this DTO
    /// back in a SaveStockChangeRequest.
    /// </summary>
    [TypeScriptMessage]
    public class EditStockChangeResponse : EditResponse<StockChangeForEditionDTO>
    {
        public EditStockChangeResponse()
        {
            Data = new StockChangeForEditionDTO();
        }

        public override StockChangeForEditionDTO Data { get; set; }
    }

    /// <summary>
    /// Derives straight from AbstractMessage, so it names the stock change through its own
    /// StockChangeId property rather than an Id taken from a generic base.
    /// </summary>
    [TypeScriptMessage]
    public class CanDeleteStockChangeRequest : AbstractMessage
    {
        public CanDeleteStockChangeRequest()
        {
            StockChangeId = 0;
        }

        public int StockChangeId { get; set; }
    }

    [TypeScriptMessage]
    public class CanDeleteStockChangeResponse : AbstractMessage
    {
        /// <summary>
        /// CanBeDeleted starts false, so a reply whose handler never sets it reads as not
        /// deletable.
        /// </summary>
        public CanDeleteStockChangeResponse()
        {
            CanBeDeleted = false;
        }

        public bool CanBeDeleted { get; set; }

        /// <summary>
        /// Not set by the constructor, so it stays null unless the handler fills it.
        /// </summary>
        public string Reason { get; set; }
    }

    /// <summary>
    /// Mirrors CanDeleteStockChangeRequest for duplication and names the stock change the same way,
    /// through StockChangeId.
    /// </summary>
    [TypeScriptMessage]
    public class CanDuplicateStockChangeRequest : AbstractMessage
    {
        public CanDuplicateStockChangeRequest()
        {
            StockChangeId = 0;
        }

        public int StockChangeId { get; set; }
    }

    [TypeScriptMessage]
    public class CanDuplicateStockChangeResponse : AbstractMessage
    {
        /// <summary>
        /// CanBeDuplicated defaults to false. Unlike the delete check, this reply has no Reason
        /// property to explain a refusal.
        /// </summary>
        public CanDuplicateStockChangeResponse()
        {
            CanBeDuplicated = false;
        }

        public bool CanBeDuplicated { get; set; }
    }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Warehouse.DTOs;
    using CALVILIO.POS.Bus.SystemManagement.Messages;

    /// <summary>
    /// Lists warehouse close-outs. As with the stock-change list, the request adds nothing and the
    /// DTO argument selects the record type.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetAllWarehouseCloseOutRequest : GetAllRequest<WarehouseCloseOutInListDTO>
    { }

    [TypeScriptMessage]
    public class GetAllWarehouseCloseOutResponse : GetAllResponse<WarehouseCloseOutInListDTO>
    {
        /// <summary>
        /// Gives All an empty-array default, as the stock-change list responses do.
        /// </summary>
        public GetAllWarehouseCloseOutResponse()
        {
            All = [];
        }

        public override WarehouseCloseOutInListDTO[] All { get; set; }
    }

    /// <summary>
    /// Crear (sin duplicación):
    /// 1. Editor envía a server CreateWarehouseCloseOutRequest.
    /// 2. Se genera un WarehouseCloseOutForEditionDTO a partir del DTO guardado en la BD para el último cierre y se envía en un CreateWarehouseCloseOutResponse al editor.
    /// 3. El editor envía a server un SaveWarehouseCloseOutRequest.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class CreateWarehouseCloseOutRequest : CreateRequest<WarehouseCloseOutForEditionDTO>
    { }

    /// <summary>
    /// Carries the close-out edition DTO that, per the summary above, is built from the stored DTO
    /// of the last close-out.
    /// </summary>
    [TypeScriptMessage]
    public class CreateWarehouseCloseOutResponse : CreateResponse<WarehouseCloseOutForEditionDTO>
    {
        public CreateWarehouseCloseOutResponse()
        {
            Data = new WarehouseCloseOutForEditionDTO();
        }

        public override WarehouseCloseOutForEditionDTO Data { get; set; }
    }
    
    /// <summary>
    /// Grabar:
    /// 1. Editor envía a server un SaveWarehouseCloseOutRequest.
    /// 2. Se devuelve SaveWarehouseCloseOutResponse.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class SaveWarehouseCloseOutRequest : SaveRequest<WarehouseCloseOutForEditionDTO>
    {
        /// <summary>
        /// Data starts as a default DTO. Per the create flow above, the editor sends the
        /// WarehouseCloseOutForEditionDTO it got from CreateWarehouseCloseOutResponse.
        /// </summary>
        public SaveWarehouseCloseOutRequest()
        {
            Data = new WarehouseCloseOutForEditionDTO();
        }

        public override WarehouseCloseOutForEditionDTO Data { get; set; }
    }

    /// <summary>
    /// Adds nothing to SaveResponse&lt;WarehouseCloseOutForEditionDTO&gt;.
    /// </summary>
    [TypeScriptMessage]
    public class SaveWarehouseCloseOutResponse : SaveResponse<WarehouseCloseOutForEditionDTO>
    { }

    /// <summary>
    /// Eliminar:
    /// 1. Editor envía a server el mensaje DeleteWarehouseCloseOutRequest.
    /// 2. Se devuelve un DeleteWarehouseCloseOutResponse.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class DeleteWarehouseCloseOutRequest : DeleteRequest<WarehouseCloseOutInListDTO>
    {
        /// <summary>
        /// As with stock changes, deletion is typed on the list DTO and names the close-out only by
        /// Id, which starts at 0.
        /// </summary>
        public DeleteWarehouseCloseOutRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    [TypeScriptMessage]
    public class DeleteWarehouseCloseOutResponse : DeleteResponse<WarehouseCloseOutInListDTO>
    { }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Warehouse.DTOs;
    using CALVILIO.Common;

    /// <summary>
    /// Builds on AbstractMessage plus IWithIdentity and declares Id itself, instead of inheriting
    /// it from a generic request base as the other close-out messages do.
    /// </summary>
    [TypeScriptMessage]
    public class ReviewWarehouseCloseOutRequest : AbstractMessage, IWithIdentity
    { 
        public ReviewWarehouseCloseOutRequest()
        {
            Id = 0;
        }

        public int Id { get; set; }
    }

    /// <summary>
    /// Returns a WarehouseCloseOutForReviewDTO, which is a different DTO from the edition DTO used
    /// by create and save.
    /// </summary>
    [TypeScriptMessage]
    public class ReviewWarehouseCloseOutResponse : AbstractMessage
    {
        public ReviewWarehouseCloseOutResponse()
        {
            Data = new WarehouseCloseOutForReviewDTO();
        }

        public WarehouseCloseOutForReviewDTO Data { get; set; }
    }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using  CALVILIO.POS.Bus.Warehouse.DTOs;
    using CALVILIO.POS.Bus.Common.Messages;

    /// <summary>
    /// Needs two ids: InventoryId selects the inventory and CountId the count to remove from it.
    /// Both start at 0.
    /// </summary>
    [TypeScriptMessage]
    public class DeleteCountFromInventoryRequest : AbstractMessage
    {
        public DeleteCountFromInventoryRequest()
        {
            InventoryId = 0;
            CountId = 0;
        }

        public int InventoryId { get; set; }

        public int CountId { get; set; }
    }

    /// <summary>
    /// Answers with an InventoryForEditionDTO, not an empty acknowledgement. It starts as a default
    /// instance.
    /// </summary>
    [TypeScriptMessage]
    public class DeleteCountFromInventoryResponse : AbstractMessage
    {
        public DeleteCountFromInventoryResponse()
        {
            Inventory = new InventoryForEditionDTO();
        }

        public InventoryForEditionDTO Inventory { get; set; }
    }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Warehouse.DTOs;

    /// <summary>
    /// Request to discard pending quantities on a purchase order's details
    /// by setting PendingQuantity = 0 for all details.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class DiscardPurchaseOrderPendingQuantitiesRequest : AbstractMessage
    {
        /// <summary>
        /// PurchaseOrderId starts at 0 and names the order whose details the summary above
        /// describes.
        /// </summary>
        public DiscardPurchaseOrderPendingQuantitiesRequest()
        {
            PurchaseOrderId = 0;
        }

        public int PurchaseOrderId { get; set; }
    }

    /// <summary>
    /// Returns the purchase order as a PurchaseOrderForEditionDTO, which starts as a default
    /// instance.
    /// </summary>
    [TypeScriptMessage]
    public class DiscardPurchaseOrderPendingQuantitiesResponse : AbstractMessage
    {
        public DiscardPurchaseOrderPendingQuantitiesResponse()
        {
            Data = new PurchaseOrderForEditionDTO();
        }

        public PurchaseOrderForEditionDTO Data { get; set; }
    }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using System;

    /// <summary>
    /// Covers several notes at once. Date and ReceptionDate are nullable and start null. Method
    /// starts as a default PaymentMethodInListDTO even while Pay is false.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class EmitPurchaseInvoicesRequest : AbstractMessage
    {
        public EmitPurchaseInvoicesRequest()
        {
            NoteIds = [];
            Date = null;
            ReceptionDate = null;
            Pay = false;
            Method = new PaymentMethodInListDTO();
        }

        public int[] NoteIds { get; set; }

        public DateTime? Date { get; set; }

        public bool Pay { get; set; }

        public PaymentMethodInListDTO Method { get; set; }

        public DateTime? ReceptionDate { get; set; }
    }

    /// <summary>
    /// Declares no properties and its constructor sets nothing, so unlike
    /// EmitSinglePurchaseInvoiceResponse it returns no invoice id.
    /// </summary>
    [TypeScriptMessage]
    public class EmitPurchaseInvoicesResponse : AbstractMessage
    {
        public EmitPurchaseInvoicesResponse()
        { }
    }

    /// <summary>
    /// Single-invoice counterpart of EmitPurchaseInvoicesRequest. It adds SupplierDocumentNumber
    /// and uses non-nullable dates, so a sender that never sets Date or ReceptionDate sends
    /// DateTime.MinValue rather than null.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class EmitSinglePurchaseInvoiceRequest : AbstractMessage
    {
        public EmitSinglePurchaseInvoiceRequest()
        {
            NoteIds = [];
            SupplierDocumentNumber = string.Empty;
            Date = DateTime.MinValue;
            ReceptionDate = DateTime.MinValue;
            Pay = false;
            Method = new PaymentMethodInListDTO();
        }

        public int[] NoteIds { get; set; }

        /// <summary>
        /// Starts as the empty string rather than null.
        /// </summary>
        public string SupplierDocumentNumber { get; set; }

        public DateTime Date { get; set; }

        public bool Pay { get; set; }

        public PaymentMethodInListDTO Method { get; set; }

        public DateTime ReceptionDate { get; set; }
    }

    /// <summary>
    /// InvoiceId starts at 0 until the handler sets it.
    /// </summary>
    [TypeScriptMessage]
    public class EmitSinglePurchaseInvoiceResponse : AbstractMessage
    {
        public EmitSinglePurchaseInvoiceResponse()
        {
            InvoiceId = 0;
        }

        public int InvoiceId { get; set; }
    }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common.Warehouse;

    /// <summary>
    /// Names one warehouse, a ProductExportFormat, and family and category id filters. The three
    /// export requests in this block share exactly these four properties and their defaults.
    /// </summary>
    [TypeScriptMessage]
    public class ExportProductsForInventoryRequest : AbstractMessage
    {
        public ExportProductsForInventoryRequest()
        {
            WarehouseId = 0;
            // Excel is the format used when the sender does not choose another one.
            Format = ProductExportFormat.Excel;
            FamilyIds = [];
            CategoryIds = [];
        }

        public int WarehouseId { get; set; }

        public ProductExportFormat Format { get; set; }

        public int[] FamilyIds { get; set; }

        public int[] CategoryIds { get; set; }
    }

    /// <summary>
    /// FileContent holds the exported file as raw bytes and starts as an empty array.
    /// </summary>
    [TypeScriptMessage]
    public class ExportProductsForInventoryResponse : AbstractMessage
    {
        public ExportProductsForInventoryResponse()
        {
            FileContent = [];
        }

        public byte[] FileContent { get; set; }
    }

    /// <summary>
    /// Same properties and defaults as ExportProductsForInventoryRequest; only the class itself
    /// distinguishes the two.
    /// </summary>
    [TypeScriptMessage]
    public class ExportProductsForPurchaseRequest : AbstractMessage
    {
        public ExportProductsForPurchaseRequest()
        {
            WarehouseId = 0;
            Format = ProductExportFormat.Excel;
            FamilyIds = [];
            CategoryIds = [];
        }

        public int WarehouseId { get; set; }

        public ProductExportFormat Format { get; set; }

        public int[] FamilyIds { get; set; }

        public int[] CategoryIds { get; set; }
    }

    [TypeScriptMessage]
    public class ExportProductsForPurchaseResponse : AbstractMessage
    {
        public ExportProductsForPurchaseResponse()
        {
            FileContent = [];
        }

        public byte[] FileContent { get; set; }
    }

    /// <summary>
    /// Same properties as the other two export requests, but unlike them it is marked IsBlocking.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class ExportProductsForStockChangeRequest : AbstractMessage
    {
        public ExportProductsForStockChangeRequest()
        {
            WarehouseId = 0;
            Format = ProductExportFormat.Excel;
            FamilyIds = [];
            CategoryIds = [];
        }

        public int WarehouseId { get; set; }

        public ProductExportFormat Format { get; set; }

        public int[] FamilyIds { get; set; }

        public int[] CategoryIds { get; set; }
    }

    [TypeScriptMessage]
    public class ExportProductsForStockChangeResponse : AbstractMessage
    {
        public ExportProductsForStockChangeResponse()
        {
            FileContent = [];
        }

        public byte[] FileContent { get; set; }
    }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;

    /// <summary>
    /// Text is the search string and starts empty.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class FindInternalOrderByTextRequest : AbstractMessage
    {
        public FindInternalOrderByTextRequest()
        {
            Text = string.Empty;
        }

        public string Text { get; set; }
    }

    /// <summary>
    /// Results come back as InternalOrderDTO items from SystemManagement.DTOs, held in an array
    /// that starts empty.
    /// </summary>
    [TypeScriptMessage]
    public class FindInternalOrderByTextResponse : AbstractMessage
    {
        public FindInternalOrderByTextResponse()
        {
            InternalPurchases = [];
        }

        public InternalOrderDTO[] InternalPurchases { get; set; }
    }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Warehouse.DTOs;

    /// <summary>
    /// The production lookups take a WarehouseId as well as the barcode, while the purchase barcode
    /// lookup below takes only the barcode.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class FindProductDetailsForProductionByBarcodeRequest : AbstractMessage
    {
        public FindProductDetailsForProductionByBarcodeRequest()
        {
            WarehouseId = 0;
            Barcode = string.Empty;
        }

        public int WarehouseId { get; set; }

        public string Barcode { get; set; }
    }

    /// <summary>
    /// Returns a single ProductDetailsForProductionDTO, which starts as a default instance.
    /// </summary>
    [TypeScriptMessage]
    public class FindProductDetailsForProductionByBarcodeResponse : AbstractMessage
    {
        public FindProductDetailsForProductionByBarcodeResponse()
        {
            Product = new ProductDetailsForProductionDTO();
        }

        public ProductDetailsForProductionDTO Product { get; set; }
    }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Warehouse.DTOs;

    /// <summary>
    /// Same as the barcode lookup for production but keyed by ProductId. Both lookups return
    /// ProductDetailsForProductionDTO.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class FindProductDetailsForProductionByIdRequest : AbstractMessage
    {
        public FindProductDetailsForProductionByIdRequest()
        {
            WarehouseId = 0;
            ProductId = 0;
        }

        public int WarehouseId { get; set; }

        public int ProductId { get; set; }
    }

    [TypeScriptMessage]
    public class FindProductDetailsForProductionByIdResponse : AbstractMessage
    {
        public FindProductDetailsForProductionByIdResponse()
        {
            Product = new ProductDetailsForProductionDTO();
        }

        public ProductDetailsForProductionDTO Product { get; set; }
    }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Warehouse.DTOs;

    /// <summary>
    /// Purchase lookups carry no WarehouseId; Barcode alone is sent.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class FindProductDetailsForPurchaseByBarcodeRequest : AbstractMessage
    {
        public FindProductDetailsForPurchaseByBarcodeRequest()
        {
            Barcode = string.Empty;
        }

        public string Barcode { get; set; }
    }

    [TypeScriptMessage]
    public class FindProductDetailsForPurchaseByBarcodeResponse : AbstractMessage
    {
        public FindProductDetailsForPurchaseByBarcodeResponse()
        {
            Product = new ProductDetailsForPurchaseDTO();
        }

        public ProductDetailsForPurchaseDTO Product { get; set; }
    }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Warehouse.DTOs;

    /// <summary>
    /// Stock-control lookups add ExcludeRecipeAuto to the barcode and warehouse, and it starts
    /// false.
    /// </summary>
    [TypeScriptMessage]
    public class FindProductDetailsForStockControlByBarcodeRequest : AbstractMessage
    {
        public FindProductDetailsForStockControlByBarcodeRequest()
        {
            Barcode = string.Empty;
            WarehouseId = 0;
            ExcludeRecipeAuto = false;
        }

        public string Barcode { get; set; }

        public int WarehouseId { get; set; }

        /// <summary>
        /// Último recibo de stock control, ajuste e inventario, el producto ya está en el ultimo, para no volvera  incorporarlo se comprueba y excluye
        /// </summary>
        public bool ExcludeRecipeAuto { get; set; }
    }

    [TypeScriptMessage]
    public class FindProductDetailsForStockControlByBarcodeResponse : AbstractMessage
    {
        public FindProductDetailsForStockControlByBarcodeResponse()
        {
            Product = new ProductDetailsForStockControlDTO();
        }

        public ProductDetailsForStockControlDTO Product { get; set; }
    }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Warehouse.DTOs;

    /// <summary>
    /// By-id variant of the stock-control lookup, with the same WarehouseId and ExcludeRecipeAuto
    /// properties and the same defaults.
    /// </summary>
    [TypeScriptMessage]
    public class FindProductDetailsForStockControlByIdRequest : AbstractMessage
    {
        public FindProductDetailsForStockControlByIdRequest()
        {
            ProductId = 0;
            WarehouseId = 0;
            ExcludeRecipeAuto = false;
        }

        public int ProductId { get; set; }

        public int WarehouseId { get; set; }

        /// <summary>
        /// Último recibo de stock control, ajuste e inventario, el producto ya está en el ultimo, para no volver a incorporarlo se comprueba y excluye
        /// </summary>
        public bool ExcludeRecipeAuto { get; set; }
    }

    [TypeScriptMessage]
    public class FindProductDetailsForStockControlByIdResponse : AbstractMessage
    {
        public FindProductDetailsForStockControlByIdResponse()
        {
            Product = new ProductDetailsForStockControlDTO();
        }

        public ProductDetailsForStockControlDTO Product { get; set; }
    }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Warehouse.DTOs;

    /// <summary>
    /// Single-product purchase lookup by id. It returns the same ProductDetailsForPurchaseDTO as
    /// the barcode lookup for purchases.
    /// </summary>
    [TypeScriptMessage]
    public class FindProductForPurchaseByIdRequest : AbstractMessage
    {
        public FindProductForPurchaseByIdRequest()
        {
            ProductId = 0;
        }

        public int ProductId { get; set; }
    }

    [TypeScriptMessage]
    public class FindProductForPurchaseByIdResponse : AbstractMessage
    {
        public FindProductForPurchaseByIdResponse()
        {
            Product = new ProductDetailsForPurchaseDTO();
        }

        public ProductDetailsForPurchaseDTO Product { get; set; }
    }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Warehouse.DTOs;

    /// <summary>
    /// Batch form: ProductIds carries several ids, and the response returns an array of
    /// ProductDetailsForPurchaseDTO. Both arrays start empty.
    /// </summary>
    [TypeScriptMessage]
    public class FindProductsDetailsForPurchaseByIdsRequest : AbstractMessage
    {
        public FindProductsDetailsForPurchaseByIdsRequest()
        {
            ProductIds = [];
        }

        public int[] ProductIds { get; set; }
    }

    [TypeScriptMessage]
    public class FindProductsDetailsForPurchaseByIdsResponse : AbstractMessage
    {
        public FindProductsDetailsForPurchaseByIdsResponse()
        {
            Products = [];
        }

        public ProductDetailsForPurchaseDTO[] Products { get; set; }
    }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;

    /// <summary>
    /// SystemManagement.DTOs.ProductInListDTO is written partly qualified because this block
    /// imports no DTO namespace. The compiler resolves the name by searching outward through the
    /// enclosing namespaces.
    /// </summary>
    [TypeScriptMessage]
    public class FindProductsForDataSheetByTextResponse : AbstractMessage
    {
        public FindProductsForDataSheetByTextResponse()
        {
            Products = [];
        }

        public SystemManagement.DTOs.ProductInListDTO[] Products { get; set; }
    }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;

    /// <summary>
    /// Text is the search string and starts empty.
    /// </summary>
    [TypeScriptMessage]
    public class FindProductsForDataSheetByTextRequest : AbstractMessage
    {
        public FindProductsForDataSheetByTextRequest()
        {
            Text = string.Empty;
        }

        public string Text { get; set; }

        /// <summary>
        /// Not set in the constructor, so it starts at the int default of 0.
        /// </summary>
        public int MaxProducts { get; set; }
    }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Warehouse.DTOs;

    /// <summary>
    /// Inventory-count lookups answer with an array, so one barcode can yield several
    /// ProductForInventoryCountDTO items.
    /// </summary>
    [TypeScriptMessage]
    public class FindProductsForInventoryCountByBarcodeRequest : AbstractMessage
    {
        public FindProductsForInventoryCountByBarcodeRequest()
        {
            Barcode = string.Empty;
            WarehouseId = 0;
        }

        public string Barcode { get; set; }

        public int WarehouseId { get; set; }
    }

    [TypeScriptMessage]
    public class FindProductsForInventoryCountByBarcodeResponse : AbstractMessage
    {
        public FindProductsForInventoryCountByBarcodeResponse()
        {
            Products = [];
        }

        public ProductForInventoryCountDTO[] Products { get; set; }
    }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Warehouse.DTOs;

    /// <summary>
    /// Looks up count products by CategoryId within one WarehouseId. Both ids start at 0.
    /// </summary>
    [TypeScriptMessage]
    public class FindProductsForInventoryCountByCategoryIdRequest : AbstractMessage
    {
        public FindProductsForInventoryCountByCategoryIdRequest()
        {
            CategoryId = 0;
            WarehouseId = 0;
        }
        
        public int CategoryId { get; set; }

        public int WarehouseId { get; set; }
    }

    [TypeScriptMessage]
    public class FindProductsForInventoryCountByCategoryIdResponse : AbstractMessage
    {
        public FindProductsForInventoryCountByCategoryIdResponse()
        {
            Products = [];
        }

        public ProductForInventoryCountDTO[] Products { get; set; }
    }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Warehouse.DTOs;

    /// <summary>
    /// The by-id variant also answers with an array of ProductForInventoryCountDTO, like the
    /// barcode and category lookups.
    /// </summary>
    [TypeScriptMessage]
    public class FindProductsForInventoryCountByIdRequest : AbstractMessage
    {
        public FindProductsForInventoryCountByIdRequest()
        {
            ProductId = 0;
            WarehouseId = 0;
        }
        
        public int ProductId { get; set; }

        public int WarehouseId { get; set; }
    }

    [TypeScriptMessage]
    public class FindProductsForInventoryCountByIdResponse : AbstractMessage
    {
        public FindProductsForInventoryCountByIdResponse()
        {
            Products = [];
        }

        public ProductForInventoryCountDTO[] Products { get; set; }
    }
}
namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;

    /// <summary>
    /// Derives straight from AbstractMessage and holds only CategoryId, which starts at 0.
    /// </summary>
    [TypeScriptMessage]
    public class FindProductsForPurchaseByCategoryIdRequest : AbstractMessage
    {
        public FindProductsForPurchaseByCategoryIdRequest()
        {
            CategoryId = 0;
        }
        
        public int CategoryId { get; set; }
    }
}
