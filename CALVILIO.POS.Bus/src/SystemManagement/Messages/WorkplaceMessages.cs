/*
 * Request and response messages for workplace CRUD and validation, and for checking whether a
 * workplace has Verifactu data. They also cover deleting training sessions by id, reading and
 * setting the display order of product groups and of family or category products, and listing
 * visible families and categories. The rest handle exporting prices and related products, and text
 * searches over products, menus, add-ins and sale formats. The CRUD classes narrow generic bases
 * to WorkplaceForEditionDTO or WorkplaceInListDTO and override Data, Id, All or Notification; the
 * remaining classes derive from AbstractMessage directly. Constructors start arrays and strings
 * empty, ids and limits at 0 and flags false, so properties declared here start non-null, and
 * nullable warnings are disabled.
 */
#nullable disable

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    using DTOs;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Adds nothing to GetAllRequest; the workplace list comes back in
    /// GetAllWorkplacesResponse.All.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetAllWorkplacesRequest : GetAllRequest<WorkplaceInListDTO> { }

    [TypeScriptMessage]
    public class GetAllWorkplacesResponse : GetAllResponse<WorkplaceInListDTO>
    {
        /// <summary>
        /// All overrides the base list property and starts as an empty array, so the response lists
        /// no workplaces until a handler fills it.
        /// </summary>
        public GetAllWorkplacesResponse()
        {
            All = [];
        }

        public override WorkplaceInListDTO[] All { get; set; }
    }

    /// <summary>
    /// Carries only what CreateRequest defines; the new DTO comes back in
    /// CreateWorkplaceResponse.Data, which starts as an empty WorkplaceForEditionDTO.
    /// </summary>
    [TypeScriptMessage]
    public class CreateWorkplaceRequest : CreateRequest<WorkplaceForEditionDTO> { }

    [TypeScriptMessage]
    public class CreateWorkplaceResponse : CreateResponse<WorkplaceForEditionDTO>
    {
        public CreateWorkplaceResponse()
        {
            Data = new();
        }

        public override WorkplaceForEditionDTO Data { get; set; }
    }

    [TypeScriptMessage(IsBlocking = true)]
    public class SaveWorkplaceRequest : SaveRequest<WorkplaceForEditionDTO>
    {
        /// <summary>
        /// Data starts as an empty WorkplaceForEditionDTO, so it is non-null unless a sender
        /// assigns null. The save result returns through SaveWorkplaceResponse, which adds nothing
        /// to its base.
        /// </summary>
        public SaveWorkplaceRequest()
        {
            Data = new();
        }

        public override WorkplaceForEditionDTO Data { get; set; }
    }

    [TypeScriptMessage]
    public class SaveWorkplaceResponse : SaveResponse<WorkplaceForEditionDTO> { }

    /// <summary>
    /// Duplicate takes only an Id, starting at 0, while its response carries a full
    /// WorkplaceForEditionDTO in Data.
    /// </summary>
    [TypeScriptMessage]
    public class DuplicateWorkplaceRequest : DuplicateRequest<WorkplaceForEditionDTO>
    {
        public DuplicateWorkplaceRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    [TypeScriptMessage]
    public class DuplicateWorkplaceResponse : DuplicateResponse<WorkplaceForEditionDTO>
    {
        public DuplicateWorkplaceResponse()
        {
            Data = new();
        }

        public override WorkplaceForEditionDTO Data { get; set; }
    }

    /// <summary>
    /// Delete is typed on WorkplaceInListDTO rather than the edition DTO and sends only the Id.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class DeleteWorkplaceRequest : DeleteRequest<WorkplaceInListDTO>
    {
        public DeleteWorkplaceRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    [TypeScriptMessage]
    public class DeleteWorkplaceResponse : DeleteResponse<WorkplaceInListDTO> { }

    /// <summary>
    /// Edit sends an Id and gets back Data as a WorkplaceForEditionDTO, which starts as a new empty
    /// DTO.
    /// </summary>
    [TypeScriptMessage]
    public class EditWorkplaceRequest : EditRequest<WorkplaceForEditionDTO>
    {
        public EditWorkplaceRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    [TypeScriptMessage]
    public class EditWorkplaceResponse : EditResponse<WorkplaceForEditionDTO>
    {
        public EditWorkplaceResponse()
        {
            Data = new();
        }

        public override WorkplaceForEditionDTO Data { get; set; }
    }

    /// <summary>
    /// Takes no workplace Id, unlike EditWorkplaceRequest, yet its response returns the same
    /// WorkplaceForEditionDTO type.
    /// </summary>
    [TypeScriptMessage]
    public class EditWorkplaceSettingsRequest : AbstractMessage { }

    /// <summary>
    /// Derives from AbstractMessage, so Data here is a plain property rather than an override of a
    /// generic base.
    /// </summary>
    [TypeScriptMessage]
    public class EditWorkplaceSettingsResponse : AbstractMessage
    {
        public EditWorkplaceSettingsResponse()
        {
            Data = new();
        }
        
        public WorkplaceForEditionDTO Data { get; set; }
    }

    [TypeScriptMessage(IsBlocking = true)]
    public class ValidateWorkplaceRequest : ValidateRequest<WorkplaceForEditionDTO>
    {
        /// <summary>
        /// Data starts empty. The outcome returns as ValidateWorkplaceResponse.Notification, which
        /// is itself a new NotificationDTO by default.
        /// </summary>
        public ValidateWorkplaceRequest()
        {
            Data = new();
        }

        public override WorkplaceForEditionDTO Data { get; set; }
    }

    [TypeScriptMessage]
    public class ValidateWorkplaceResponse : ValidateResponse<WorkplaceForEditionDTO>
    {
        public ValidateWorkplaceResponse()
        {
            Notification = new();
        }

        public override NotificationDTO Notification { get; set; }
    }

    [TypeScriptMessage(IsBlocking = true)]
    public class WorkplaceHasVerifactuDataRequest : AbstractMessage
    {
        /// <summary>
        /// WorkplaceId starts at 0. The answer is the single flag HasVerifactuData, which starts
        /// false.
        /// </summary>
        public WorkplaceHasVerifactuDataRequest()
        {
            WorkplaceId = 0;
        }

        public int WorkplaceId { get; set; }
    }

    [TypeScriptMessage]
    public class WorkplaceHasVerifactuDataResponse : AbstractMessage
    {
        public WorkplaceHasVerifactuDataResponse()
        {
            HasVerifactuData = false;
        }

        public bool HasVerifactuData { get; set; }
    }

    [TypeScriptMessage]
    public class DeleteTrainingSessionsRequest : AbstractMessage
    {
        /// <summary>
        /// Ids starts empty; the paired DeleteTrainingSessionsResponse declares no members of its
        /// own.
        /// </summary>
        public DeleteTrainingSessionsRequest()
        {
            Ids = [];
        }

        public int[] Ids { get; set; }
    }

    [TypeScriptMessage]
    public class DeleteTrainingSessionsResponse : AbstractMessage { }

    [TypeScriptMessage]
    public class GetProductGroupsDisplayOrderRequest : AbstractMessage 
    {
        /// <summary>
        /// PosGroupId starts at 0. The order comes back as SortableProductGroupDTO entries in
        /// Groups, which starts empty.
        /// </summary>
        public GetProductGroupsDisplayOrderRequest()
        {
            PosGroupId = 0;
        }

        public int PosGroupId { get; set; }
    }

    [TypeScriptMessage]
    public class GetProductGroupsDisplayOrderResponse : AbstractMessage
    {
        public GetProductGroupsDisplayOrderResponse()
        {
            Groups = [];
        }

        public SortableProductGroupDTO[] Groups { get; set; }
    }

    [TypeScriptMessage]
    public class SetProductGroupsDisplayOrderRequest : AbstractMessage
    {
        /// <summary>
        /// PosGroupId has no constructor assignment, so it takes the int default of 0, the same
        /// value GetProductGroupsDisplayOrderRequest sets explicitly. Groups uses the same
        /// SortableProductGroupDTO type the get response returns.
        /// </summary>
        public SetProductGroupsDisplayOrderRequest()
        {
            Groups = [];
        }

        public SortableProductGroupDTO[] Groups { get; set; }

        public int PosGroupId { get; set; }
    }

    [TypeScriptMessage]
    public class SetProductGroupsDisplayOrderResponse : AbstractMessage { }

    /// <summary>
    /// Family and category orders are read and written through parallel pairs keyed by FamilyId or
    /// CategoryId, each defaulting to 0. The read responses and the write requests share
    /// SortableProductDTO, and only the two write requests set IsBlocking.
    /// </summary>
    [TypeScriptMessage]
    public class GetFamilyProductsDisplayOrderRequest : AbstractMessage
    {
        public GetFamilyProductsDisplayOrderRequest()
        {
            FamilyId = 0;
        }

        public int FamilyId { get; set; }
    }

    [TypeScriptMessage]
    public class GetFamilyProductsDisplayOrderResponse : AbstractMessage
    {
        public GetFamilyProductsDisplayOrderResponse()
        {
            Products = [];
        }

        public SortableProductDTO[] Products { get; set; }
    }

    [TypeScriptMessage]
    public class GetCategoryProductsDisplayOrderRequest : AbstractMessage
    {
        /// <summary>
        /// Same shape as the family request, keyed by CategoryId, which starts at 0.
        /// </summary>
        public GetCategoryProductsDisplayOrderRequest()
        {
            CategoryId = 0;
        }

        public int CategoryId { get; set; }
    }

    [TypeScriptMessage]
    public class GetCategoryProductsDisplayOrderResponse : AbstractMessage
    {
        public GetCategoryProductsDisplayOrderResponse()
        {
            Products = [];
        }

        public SortableProductDTO[] Products { get; set; }
    }

    [TypeScriptMessage(IsBlocking = true)]
    public class SetFamilyProductsDisplayOrderRequest : AbstractMessage
    {
        /// <summary>
        /// FamilyId and Products travel together; Products starts empty, so an unfilled request
        /// holds an empty product list.
        /// </summary>
        public SetFamilyProductsDisplayOrderRequest()
        {
            FamilyId = 0;
            Products = [];
        }

        public int FamilyId { get; set; }
        public SortableProductDTO[] Products { get; set; }
    }

    [TypeScriptMessage]
    public class SetFamilyProductsDisplayOrderResponse : AbstractMessage { }

    [TypeScriptMessage(IsBlocking = true)]
    public class SetCategoryProductsDisplayOrderRequest : AbstractMessage
    {
        /// <summary>
        /// Mirrors SetFamilyProductsDisplayOrderRequest, keyed by CategoryId instead of FamilyId.
        /// </summary>
        public SetCategoryProductsDisplayOrderRequest()
        {
            CategoryId = 0;
            Products = [];
        }

        public int CategoryId { get; set; }
        public SortableProductDTO[] Products { get; set; }
    }

    [TypeScriptMessage]
    public class SetCategoryProductsDisplayOrderResponse : AbstractMessage { }

    /// <summary>
    /// Takes no parameters; the response's Families starts as an empty array, as does Categories in
    /// the category counterpart below.
    /// </summary>
    [TypeScriptMessage]
    public class GetAllVisibleFamiliesRequest : AbstractMessage { }

    [TypeScriptMessage]
    public class GetAllVisibleFamiliesResponse : AbstractMessage
    {
        public GetAllVisibleFamiliesResponse()
        {
            Families = [];
        }

        public FamilyInListDTO[] Families { get; set; }
    }

    [TypeScriptMessage]
    public class GetAllVisibleCategoriesRequest : AbstractMessage { }

    [TypeScriptMessage]
    public class GetAllVisibleCategoriesResponse : AbstractMessage
    {
        public GetAllVisibleCategoriesResponse()
        {
            Categories = [];
        }

        public CategoryInListDTO[] Categories { get; set; }
    }

    [TypeScriptMessage]
    public class ExportPricesToExcelRequest : AbstractMessage
    {
        /// <summary>
        /// FamilyIds and CategoryIds both start empty. The response returns bytes in Data rather
        /// than in File, which the related-products export response uses.
        /// </summary>
        public ExportPricesToExcelRequest()
        {
            FamilyIds = [];
            CategoryIds = [];
        }

        public int[] FamilyIds { get; set; }
        public int[] CategoryIds { get; set; }
    }

    [TypeScriptMessage]
    public class ExportPricesToExcelResponse : AbstractMessage
    {
        public ExportPricesToExcelResponse()
        {
            Data = [];
        }
        
        public byte[] Data { get; set; }
    }

    [TypeScriptMessage]
    public class ExportRelatedProductsRequest : AbstractMessage
    {
        /// <summary>
        /// ProductId starts at 0; the related-products export comes back as raw bytes in File.
        /// </summary>
        public ExportRelatedProductsRequest()
        {
            ProductId = 0;
        }

        public int ProductId { get; set; }
    }

    [TypeScriptMessage]
    public class ExportRelatedProductsResponse : AbstractMessage
    {
        public ExportRelatedProductsResponse()
        {
            File = [];
        }

        public byte[] File { get; set; }
    }

    [TypeScriptMessage]
    public class FindAlternativeStockProductsRequest : AbstractMessage
    {
        /// <summary>
        /// Text starts as string.Empty, and the response lists AlternativeStockProductDTO results.
        /// </summary>
        public FindAlternativeStockProductsRequest()
        {
            Text = string.Empty;
        }

        public string Text { get; set; }
    }

    [TypeScriptMessage]
    public class FindAlternativeStockProductsResponse : AbstractMessage
    {
        public FindAlternativeStockProductsResponse()
        {
            Products = [];
        }

        public AlternativeStockProductDTO[] Products { get; set; }
    }

    [TypeScriptMessage]
    public class FindExistingAddinsRequest : AbstractMessage
    {
        /// <summary>
        /// A search by Text that returns SaleFormatInListDTO entries in Addins, the same DTO type
        /// FindSaleFormatsByTextResponse uses.
        /// </summary>
        public FindExistingAddinsRequest()
        {
            Text = string.Empty;
        }

        public string Text { get; set; }
    }

    [TypeScriptMessage]
    public class FindExistingAddinsResponse : AbstractMessage
    {
        public FindExistingAddinsResponse()
        {
            Addins = [];
        }

        public SaleFormatInListDTO[] Addins { get; set; }
    }

    [TypeScriptMessage(IsBlocking = true)]
    public class FindMenusByTextRequest : AbstractMessage
    {
        /// <summary>
        /// Text starts empty, IncludePrices false and MaxMenus 0. FindProductsByTextRequest has the
        /// same shape, with MaxProducts in place of MaxMenus.
        /// </summary>
        public FindMenusByTextRequest()
        {
            Text = string.Empty;
            IncludePrices = false;
            MaxMenus = 0;
        }

        public string Text { get; set; }
        public bool IncludePrices { get; set; }
        public int MaxMenus { get; set; }
    }

    [TypeScriptMessage]
    public class FindMenusByTextResponse : AbstractMessage 
    {
        public FindMenusByTextResponse()
        {
            Menus = [];
        }

        public MenuInListDTO[] Menus { get; set; }
    }

    [TypeScriptMessage(IsBlocking = true)]
    public class FindProductsByTextRequest : AbstractMessage
    {
        /// <summary>
        /// Same defaults as the menu search: empty Text, IncludePrices false and MaxProducts 0.
        /// </summary>
        public FindProductsByTextRequest()
        {
            Text = string.Empty;
            IncludePrices = false;
            MaxProducts = 0;
        }

        public string Text { get; set; }
        public bool IncludePrices { get; set; }
        public int MaxProducts { get; set; }
    }

    [TypeScriptMessage]
    public class FindProductsByTextResponse : AbstractMessage
    {
        public FindProductsByTextResponse()
        {
            Products = [];
        }

        public ProductInListDTO[] Products { get; set; }
    }

    [TypeScriptMessage(IsBlocking = true)]
    public class FindProductsInGroupByTextRequest : AbstractMessage
    {
        /// <summary>
        /// Only Text is sent, with no limit or price flag, and results come back as
        /// ProductInGroupDTO.
        /// </summary>
        public FindProductsInGroupByTextRequest()
        {
            Text = string.Empty;
        }

        public string Text { get; set; }
    }

    [TypeScriptMessage]
    public class FindProductsInGroupByTextResponse : AbstractMessage
    {
        public FindProductsInGroupByTextResponse()
        {
            Products = [];
        }

        public ProductInGroupDTO[] Products { get; set; }
    }

    [TypeScriptMessage(IsBlocking = true)]
    public class FindSaleFormatsByTextRequest : AbstractMessage
    {
        /// <summary>
        /// IncludeMenus and IncludeSizeAndColor both start false; results return as
        /// SaleFormatInListDTO entries in SaleFormats, which starts empty.
        /// </summary>
        public FindSaleFormatsByTextRequest()
        {
            Text = string.Empty;
            IncludeMenus = false;
            IncludeSizeAndColor = false;
        }

        public string Text { get; set; }
        public bool IncludeMenus { get; set; }
        public bool IncludeSizeAndColor { get; set; }
    }

    [TypeScriptMessage]
    public class FindSaleFormatsByTextResponse : AbstractMessage
    {
        public FindSaleFormatsByTextResponse()
        {
            SaleFormats = [];
        }

        public SaleFormatInListDTO[] SaleFormats { get; set; }
    }
}
