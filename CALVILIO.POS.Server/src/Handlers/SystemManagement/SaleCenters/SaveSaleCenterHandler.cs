/*
 * Saves a sale center from its edition DTO inside one transaction. GetSaleCenter builds or loads
 * the entity and copies the DTO onto it. Handle then stores it, synchronizes its style text and
 * writes an audit event before committing. A zero id in the DTO means a new sale center, and any
 * other id loads the stored one. A validation failure surfaces as an ArgumentException from
 * GetSaleCenter, which leaves the using block before Commit.
 */
using System;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SaleCenters
{
    public class SaveSaleCenterHandler : AbstractMessageHandler<SaveSaleCenterRequest>
    {
        readonly ISaleCenterRepository repository;
        readonly IAuditEventDAO auditory;
        readonly ICatalogueService catalogueService;
        readonly IStyleService styleService;
        readonly ISaleFormatRepository saleFormatRepository;
        readonly IWarehouseRepository warehouseRepository;
        readonly IPosGroupRepository posGroupRepository;
        readonly IPriceListRepository priceListRepository;
        readonly IInternalSupplierRepository internalSupplierRepository;
        
        public SaveSaleCenterHandler(ISaleCenterRepository repository,
                                        IAuditEventDAO auditory,
                                        ICatalogueService catalogueService,
                                        IStyleService styleService,
                                        ISaleFormatRepository saleFormatRepository,
                                        IWarehouseRepository warehouseRepository,
                                        IPosGroupRepository posGroupRepository,
                                        IPriceListRepository priceListRepository,
                                        IInternalSupplierRepository internalSupplierRepository)
        {
            this.repository = repository;
            this.saleFormatRepository = saleFormatRepository;
            this.warehouseRepository = warehouseRepository;
            this.posGroupRepository = posGroupRepository;
            this.priceListRepository = priceListRepository;
            this.internalSupplierRepository = internalSupplierRepository;
            this.styleService = styleService;
            this.catalogueService = catalogueService;
            this.auditory = auditory;
        }

        public override Bus.Common.Messages.AbstractMessage Handle(SaveSaleCenterRequest message)
        {
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                // Any exception here or later in the block skips Commit, and the using statement
                // disposes the transaction.
                var saleCenter = GetSaleCenter(message.Data);

                repository.Save(saleCenter);
                // Runs after Save and keys the style translation by the sale center's Id, passing
                // both the incoming DTO style and the entity's style.
                styleService.Synchronize(DBTranslationKeys.SaleCenterStyleText(saleCenter.Id), message.Data.Style, saleCenter.Style);

                auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.SaleCenter_Save, message)
                .Text(Res.Msg.MSG_SALE_CENTER_SAVED, Audit.String(saleCenter))
                .Details(Audit.Details(saleCenter)));

                tx.Commit();
            }

            return new SaveSaleCenterResponse();
        }

        private SaleCenter GetSaleCenter(SaleCenterForEditionDTO dto)
        {
            // Id 0 marks a new sale center, which is how the duplicate handler prepares its copy.
            // Any other id loads the existing entity, which is then edited in place.
            var saleCenter = (dto.Id == 0 ? new SaleCenter() : repository.FindById(dto.Id));

            saleCenter.Name = dto.Name.Trim();

            // Locations are replaced wholesale: all are removed and one is built per DTO location,
            // so a location missing from the DTO is dropped.
            saleCenter.RemoveAllLocations();

            foreach (var location in dto.Locations)
            {
                saleCenter.AddLocation(new SaleLocation(location));
            }

            // Keeps a location from being dropped while an internal supplier still uses it, by
            // taking the names used by this center's internal suppliers minus the names now
            // present. For example, suppliers on "Bar" and "Terrace" with DTO locations "Bar" and
            // "Hall" leave "Terrace", and the exception lists it. Except also removes repeats, so
            // each name is listed once.
            var currentLocations = saleCenter.Locations.Select(s => s.Name).ToArray();
            var baskets = internalSupplierRepository.FindAll().Where(x => x.Location.SaleCenterId == saleCenter.Id).Select(x=>x.Location.SaleLocationName).ToArray();
            var locationsUnion = baskets.Except(currentLocations).ToArray();
            


            if (locationsUnion.Any())
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_LOCATION_IS_USED_IN_INTERNAL_SUPPLIER_CANNOT_BE_DELETED, string.Join(", ", locationsUnion.ToArray())));
            }
            // The chosen price list becomes both the default and the current price list.
            var priceList = priceListRepository.FindById(dto.DefaultPriceList.Id);
            saleCenter.SetDefaultPriceList(priceList);
            saleCenter.SetCurrentPriceList(priceList);

            saleCenter.TicketPrinterType = dto.TicketPrinterType;
            saleCenter.BasicInvoicePrinterType = dto.BasicInvoicePrinterType;
            saleCenter.StandardInvoicePrinterType = dto.StandardInvoicePrinterType;
            saleCenter.DeliveryNotePrinterType = dto.DeliveryNotePrinterType;
            saleCenter.AskForTableCompanions = dto.AskForTableCompanions;
            saleCenter.AskForFriendlyName = dto.AskForFriendlyName;
            // When companions are never asked for, the minimum is stored as 0 whatever the DTO
            // holds; for example, Never with 4 in the DTO saves 0.
            saleCenter.MinTableCompanionAmount = dto.AskForTableCompanions != WhenAskForTableCompanions.Never
                    ? dto.MinTableCompanionAmount
                    : 0m;
            saleCenter.Warehouse = warehouseRepository.FindById(dto.Warehouse.Id);
            saleCenter.Priority = dto.Priority;

            saleCenter.DefaultProductGroup = catalogueService.GetProductGroup(dto.DefaultProductGroup.Id, dto.DefaultProductGroup.Type);

             
            // A null guest fee in the DTO clears the sale format; otherwise the format is looked
            // up by FormatId.
            saleCenter.GuestFee = dto.GuestFee != null ? saleFormatRepository.FindById(dto.GuestFee.FormatId) : null;

            saleCenter.LocationButtonAmountMode = dto.LocationButtonAmountMode;

            // Ids the repository does not find are skipped instead of being added as null groups.
            var groups = dto.ValidPosGroups.Select(x => posGroupRepository.FindById(x.Id)).Where(x => x != null).ToArray();


            saleCenter.ValidForAllPosGroups = dto.ValidForAllPosGroups;


            // Clearing and then adding replaces the pos group set with the DTO's groups.
            // ValidForAllPosGroups is stored separately and does not empty this list.
            saleCenter.ClearPosGroups();
            saleCenter.AddPosGroups(groups);

            saleCenter.StartTakeOutOrderOnOpenTicket = dto.StartTakeOutOrderOnOpenTicket;
            saleCenter.InactivityConfiguration.Enabled = dto.EnableInactivityConfiguration;
            saleCenter.InactivityConfiguration.Minutes = dto.MinutesInactivityConfiguration;

            return saleCenter;
        }
    }
}
