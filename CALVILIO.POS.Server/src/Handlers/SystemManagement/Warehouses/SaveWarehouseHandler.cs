/*
 * Creates or updates a warehouse from an edition DTO. Id 0 means new; any other id loads the
 * stored warehouse. In both cases the editable fields, POS groups, series, email account and
 * supplier notes are overwritten from the DTO. After Save, a new warehouse triggers a session
 * flush and a product update. Every save is then audited with the warehouse's details.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
 
namespace CALVILIO.POS.Server.Handlers.SystemManagement.Warehouses
{
    using Warehouse = CALVILIO.POS.Domain.Warehouse.Warehouse;
    public class SaveWarehouseHandler : AutoCommitMessageHandler<SaveWarehouseRequest>
    {
        private readonly IMapper<Bus.Sales.Tickets.DTOs.AddressDTO, CALVILIO.POS.Common.Restaurant.Address> addressMapper;
        private readonly IWarehouseRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly IPosGroupRepository posGroupRepository;
        private readonly ISerieRepository serieRepository;
        private readonly IEmailAccountRepository accountRepository;
        private readonly IProductRepository productRepository;

        public SaveWarehouseHandler(
            IMapper<Bus.Sales.Tickets.DTOs.AddressDTO, CALVILIO.POS.Common.Restaurant.Address> addressMapper, 
            IWarehouseRepository repository, 
            IAuditEventDAO auditory, 
            IPosGroupRepository posGroupRepository,
            ISerieRepository serieRepository,
            IEmailAccountRepository accountRepository, 
            IProductRepository productRepository)
        {
            this.addressMapper = addressMapper;
            this.repository = repository;
            this.auditory = auditory;
            this.posGroupRepository = posGroupRepository;
            this.serieRepository = serieRepository;
            this.accountRepository = accountRepository;
            this.productRepository = productRepository;
        }

        protected override AbstractMessage Process(SaveWarehouseRequest request)
        {
            var warehouse = GetWarehouse(request.Data);
            repository.Save(warehouse);

            // Takes the request rather than the warehouse because the new-or-existing decision
            // must use the id the client sent, not any id assigned during Save.
            UpdateWarehouseCostPriceIfNeeded(request, warehouse);

            auditory.Register(Audit
                                  .Event(Bus.Security.DTOs.AuditEventType.Warehouse_Save, request)
                                  .Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_WAREHOUSE_SAVED, Audit.String(warehouse))
                                  .Details(Audit.Details(warehouse)));

            return new SaveWarehouseResponse();
        }

        private void UpdateWarehouseCostPriceIfNeeded(SaveWarehouseRequest request, Warehouse warehouse)
        {
            // Tests the DTO's id, so this branch runs only for warehouses created by this request.
            if (request.Data.Id == 0)
            {
                // Flushing sends the pending insert to the database before the product update, so
                // that update works against a stored warehouse row.
                CALVILIO.Stack.Persistence.UnitOfWork.CurrentSession.Flush(); 
                productRepository.UpdateProductForNewWarehouse(warehouse);
            }
        }

        private Warehouse GetWarehouse(WarehouseForEditionDTO dto)
        {
            // Id 0 is the create marker; any other id must name a stored warehouse.
            Warehouse warehouse = dto.Id == 0 ? new Warehouse() : repository.FindById(dto.Id);

            // Trim requires a non-null name and drops surrounding spaces, e.g. " Central " is
            // saved as "Central".
            warehouse.Name = dto.Name.Trim();
            warehouse.Address = addressMapper.Map(dto.Address);
            warehouse.FiscalInfo = new WarehouseFiscalInfo
                                   {
                                       Cif = dto.Cif,
                                       FiscalName = dto.FiscalName,
                                       UseInDocuments = dto.UseFiscalInfoInDocuments,
                                   };
            // Group ids that no longer resolve are dropped, because the Where filter removes the
            // nulls FindById returns for them.
            var posGroups = dto.ValidPosGroups.Select(x => posGroupRepository.FindById(x.Id))
                                              .Where(x => x != null)
                                              .ToArray();
            warehouse.ValidForAllPosGroups = dto.ValidForAllPosGroups;
            // Clearing before adding makes the DTO's list the complete new set, so groups missing
            // from the DTO are removed.
            warehouse.ClearPosGroups();
            warehouse.AddPosGroups(posGroups);
 
            // Each serie is read through .Id, so the DTO must carry all three serie objects;
            // unlike the email account below, the lookups have no fallback.
            warehouse.PurchaseOrderSerie = serieRepository.FindById(dto.PurchaseOrderSerie.Id);
            warehouse.IncomingDeliveryNoteSerie = serieRepository.FindById(dto.IncomingDeliveryNoteSerie.Id);
            warehouse.PurchaseInvoiceSerie = serieRepository.FindById(dto.PurchaseInvoiceSerie.Id);
            warehouse.PurchaseCostPricePolicy = dto.PurchaseCostPricePolicy;
            warehouse.TransferCostPricePolicy = dto.TransferCostPricePolicy;
            warehouse.ProductionCostPricePolicy = dto.ProductionCostPricePolicy;
            warehouse.RestockSupplierSearchMode = dto.RestockSupplierSearchMode;
            // A missing account becomes EmailAccount.Null rather than null.
            warehouse.EmailAccount = accountRepository.FindById(dto.EmailAccount.Id) ?? EmailAccount.Null;
            warehouse.Notes = dto.Notes;
            warehouse.SetSupplierNotes(GetSupplierNotes(dto));
            return warehouse;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated key. If supplier 7 appears twice
        /// in the DTO, the second Add fails and the save is aborted.
        /// </summary>
        private static Dictionary<int, string> GetSupplierNotes(WarehouseForEditionDTO dto)
        {
            var supplierNotes = new Dictionary<int, string>();
            dto.SupplierNotes.Each( sn => supplierNotes.Add(sn.Supplier.Id, sn.Note) );
            return supplierNotes;
        }
    }
}
