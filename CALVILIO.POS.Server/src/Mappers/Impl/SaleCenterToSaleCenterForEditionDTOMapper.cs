/*
 * Builds the data a sale-center edit screen needs: the sale center's own settings plus the full
 * lists of choices each setting can take. Map queries the catalogue service and the warehouse,
 * price-list and pos-group repositories on every call, converts each entity through the injected
 * mappers, and flattens nested settings such as the inactivity configuration into plain fields.
 * Option lists for enum-typed settings hold every value of the enum. A missing guest fee or
 * default product group is handled explicitly; the other source references are mapped as they are.
 */
using System;
using System.Linq;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Services;


namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SaleCenterToSaleCenterForEditionDTOMapper : IMapper<SaleCenter, SaleCenterForEditionDTO>
    {
        /// <summary>
        /// Takes a translation key as well as the style; the key is built from the sale center id
        /// in the Style assignment below.
        /// </summary>
        private readonly IStyleMapper styleMapper;
        private readonly IMapper<SaleFormat, GuestFeeDTO> guestFeeMapper;
        private readonly IMapper<IProductGroup, ProductGroupDTO> productGroupMapper;
        private readonly ISaleFormatRepository saleFormatRepository;
        private readonly ICatalogueService service;
        private readonly IWarehouseRepository warehouseRepository;
        private readonly IMapper<Domain.Warehouse.Warehouse, WarehouseInListDTO> warehouseMapper;
        private readonly IMapper<PosGroup, PosGroupInListDTO> posGroupMapper;
        private readonly IPosGroupRepository posGroupRepository;
        private readonly IMapper<PriceList, PriceListInListDTO> priceListMapper;
        private readonly IPriceListRepository priceListRepository;

        public SaleCenterToSaleCenterForEditionDTOMapper(IStyleMapper styleMapper, ICatalogueService service, IMapper<IProductGroup, ProductGroupDTO> productGroupMapper, ISaleFormatRepository saleFormatRepository, IMapper<SaleFormat, GuestFeeDTO> guestFeeMapper, IWarehouseRepository warehouseRepository, IMapper<Domain.Warehouse.Warehouse, WarehouseInListDTO> warehouseMapper, IPosGroupRepository posGroupRepository, IMapper<PosGroup, PosGroupInListDTO> posGroupMapper, IMapper<PriceList, PriceListInListDTO> priceListMapper, IPriceListRepository priceListRepository)
        {
            this.styleMapper = styleMapper;
            this.guestFeeMapper = guestFeeMapper;
            this.warehouseRepository = warehouseRepository;
            this.warehouseMapper = warehouseMapper;
            this.posGroupRepository = posGroupRepository;
            this.posGroupMapper = posGroupMapper;
            this.priceListMapper = priceListMapper;
            this.priceListRepository = priceListRepository;
            this.saleFormatRepository = saleFormatRepository;
            this.productGroupMapper = productGroupMapper;
            this.service = service;
        }

        /// <summary>
        /// Nothing is cached on this mapper, so each call reads the repositories and service again
        /// and the Existing lists show the data stored at that moment.
        /// </summary>
        public SaleCenterForEditionDTO Map(SaleCenter source)
        {
            var documentPrinterTypes = EnumEx.GetValues(typeof(DocumentPrinterType)).Cast<DocumentPrinterType>();
            var whenAsk = EnumEx.GetValues(typeof(WhenAskForTableCompanions)).Cast<WhenAskForTableCompanions>();
            var whenAskFriendlyNameValues = EnumEx.GetValues(typeof(WhenAskForFriendlyName)).Cast<WhenAskForFriendlyName>();
            // Mapping each group is deferred until ToArray runs in the initializer below.
            var existingProductGroups = service.GetAllProductGroups().Select(x => productGroupMapper.Map(x));
            // Turned into an array because it is both indexed for the fallback warehouse and
            // handed to the DTO as is.
            var existingWarehouses =
                warehouseRepository.FindAll().Select(x => warehouseMapper.Map(x)).ToArray();
            // A sale center whose warehouse is the Null value gets the first stored warehouse as
            // its suggested warehouse, so at least one warehouse must exist or the index fails.
            var warehouse = source.Warehouse != Domain.Warehouse.Warehouse.Null
                ? warehouseMapper.Map(source.Warehouse)
                : existingWarehouses[0];
            var locations = source.Locations.Select(l => l.Name);

            var existingPriceLists = priceListRepository.FindAll().Select(x=>priceListMapper.Map(x)).ToArray();

            var existingPosGroups = posGroupRepository.FindAll().Select(x=>posGroupMapper.Map(x)).ToArray();
            // Having exactly one pos group counts as valid for all: with one group G stored and
            // the source listing only G, the DTO shows ValidForAllPosGroups true and an empty
            // ValidPosGroups.
            var validForAllPosGroups = source.ValidForAllPosGroups || existingPosGroups.Length == 1;
            // When valid for all, the specific list is sent empty rather than filled, so the
            // screen relies on the flag alone.
            var validPosGroups = validForAllPosGroups ? new PosGroupInListDTO[0] : source.ValidPosGroups.Select(posGroupMapper.Map).ToArray();


            // GuestFee stays null when absent, whereas a missing default product group becomes an
            // empty ProductGroupDTO so the screen always gets an object. DefaultPriceList and
            // InactivityConfiguration are read without null checks, so both must be set on the
            // source.
            var result = new SaleCenterForEditionDTO
                             {
                                 Id = source.Id,
                                 Name = source.Name,
                                 Style =
                                     styleMapper.Map(DBTranslationKeys.SaleCenterStyleText(source.Id),
                                         source.Style),
                                 Locations = locations.ToArray(),
                                 DefaultPriceList = priceListMapper.Map(source.DefaultPriceList),
                                 AskForTableCompanions = source.AskForTableCompanions,
                                 AskForFriendlyName = source.AskForFriendlyName,
                                 ExistingProductGroups = existingProductGroups.ToArray(),
                                 GuestFee =
                                     source.GuestFee == null
                                         ? null
                                         : guestFeeMapper.Map(source.GuestFee),
                                 DefaultProductGroup =
                                     source.DefaultProductGroup == null
                                         ? new ProductGroupDTO()
                                         : productGroupMapper.Map(source.DefaultProductGroup),
                                 ExistingWarehouses = existingWarehouses,
                                 Warehouse = warehouse,
                                 ExistingPosGroups = existingPosGroups,
                                 ValidForAllPosGroups = validForAllPosGroups,
                                 ValidPosGroups = validPosGroups,
                                 TicketPrinterType = source.TicketPrinterType,
                                 BasicInvoicePrinterType = source.BasicInvoicePrinterType,
                                 DeliveryNotePrinterType = source.DeliveryNotePrinterType,
                                 StandardInvoicePrinterType = source.StandardInvoicePrinterType,
                                 ExistingDocumentPrinterTypes = documentPrinterTypes.ToArray(),
                                 ExistingPriceLists = existingPriceLists,
                                 ExistingWhenAskForTableCompanions = whenAsk.ToArray(),
                                 ExistingWhenAskForFriendlyNames = whenAskFriendlyNameValues.ToArray(),
                                 Priority = source.Priority,
                                 StartTakeOutOrderOnOpenTicket = source.StartTakeOutOrderOnOpenTicket,
                                 MinTableCompanionAmount = source.MinTableCompanionAmount,
                                 ExistingLocationButtonAmountMode = Enum.GetValues(typeof (LocationButtonAmountMode)).Cast<LocationButtonAmountMode>().ToArray(),
                                 LocationButtonAmountMode = source.LocationButtonAmountMode,
                                 EnableInactivityConfiguration = source.InactivityConfiguration.Enabled,
                                 MinutesInactivityConfiguration = source.InactivityConfiguration.Minutes
                             };

            return result;
        }
    }
}
