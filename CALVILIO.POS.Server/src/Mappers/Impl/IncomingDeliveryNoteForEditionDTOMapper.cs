/*
 * Builds the edit-screen view of an incoming delivery note for one user: the note's header and
 * lines, plus the warehouses, suppliers and company the editor can choose from. The user Id limits
 * warehouses and suppliers to those the data service returns for that user. Each allowed warehouse
 * is paired with the date of its last close-out. Each line is tagged with a readable reference to
 * the purchase order it came from, if any. Those orders are fetched lazily and cached for the
 * length of one Map call, so lines that share an order read it from the repository only once.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Services;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class IncomingDeliveryNoteForEditionDTOMapper : IIncomingDeliveryNoteForEditionMapper
    {
        private readonly CALVILIO.POS.Server.Mappers.IMapper<Domain.Warehouse.SupplierDetails, CALVILIO.POS.Bus.SystemManagement.DTOs.SupplierDetailsDTO>
            supplierDetailsMapper;

        private readonly CALVILIO.POS.Server.Mappers.IMapper<Domain.Warehouse.Supplier, CALVILIO.POS.Bus.SystemManagement.DTOs.SupplierDetailsDTO>
            supplierMapper;

        private readonly CALVILIO.POS.Server.Mappers.IMapper<Domain.Warehouse.PurchasedProduct, CALVILIO.POS.Bus.Warehouse.DTOs.PurchasedProductDTO>
            purchasedProductMapper;

        private readonly CALVILIO.POS.Domain.Repositories.ICompanyRepository companyRepository;

        private readonly CALVILIO.POS.Server.Mappers.IMapper<Domain.Restaurant.Company, CALVILIO.POS.Bus.SystemManagement.DTOs.CompanyDTO>
            companyMapper;

        private readonly CALVILIO.POS.Server.Mappers.IMapper<Domain.Warehouse.Warehouse, CALVILIO.POS.Bus.SystemManagement.DTOs.WarehouseInListDTO>
            warehouseMapper;

        private readonly CALVILIO.POS.Domain.Repositories.IPurchaseOrderRepository purchaseOrderRepository;

        private readonly IDataByUserService dataService;

        private readonly CALVILIO.POS.Server.Mappers.IMapper<Domain.Restaurant.SerialNumber, CALVILIO.POS.Bus.Sales.Tickets.DTOs.SerialNumberDTO>
            serialMapper;

        private readonly CALVILIO.POS.Server.Mappers.IMapper<CALVILIO.POS.Common.Accounting.TaxDelta, CALVILIO.POS.Bus.Warehouse.DTOs.TaxDeltaDTO>
            deltaMapper;

        private readonly IWarehouseCloseOutRepository warehouseCloseOutRepository;

        public IncomingDeliveryNoteForEditionDTOMapper(IMapper<CALVILIO.POS.Domain.Warehouse.SupplierDetails, CALVILIO.POS.Bus.SystemManagement.DTOs.SupplierDetailsDTO> supplierDetailsMapper, IMapper<CALVILIO.POS.Domain.Warehouse.Supplier, CALVILIO.POS.Bus.SystemManagement.DTOs.SupplierDetailsDTO> supplierMapper, IMapper<CALVILIO.POS.Domain.Warehouse.PurchasedProduct, CALVILIO.POS.Bus.Warehouse.DTOs.PurchasedProductDTO> purchasedProductMapper, CALVILIO.POS.Domain.Repositories.ICompanyRepository companyRepository, IMapper<Domain.Restaurant.Company, CALVILIO.POS.Bus.SystemManagement.DTOs.CompanyDTO> companyMapper, IMapper<Domain.Warehouse.Warehouse, CALVILIO.POS.Bus.SystemManagement.DTOs.WarehouseInListDTO> warehouseMapper, CALVILIO.POS.Domain.Repositories.IPurchaseOrderRepository purchaseOrderRepository, CALVILIO.POS.Server.Services.IDataByUserService dataService, IMapper<Domain.Restaurant.SerialNumber, CALVILIO.POS.Bus.Sales.Tickets.DTOs.SerialNumberDTO> serialMapper, IMapper<CALVILIO.POS.Common.Accounting.TaxDelta, CALVILIO.POS.Bus.Warehouse.DTOs.TaxDeltaDTO> deltaMapper, CALVILIO.POS.Domain.Repositories.IWarehouseCloseOutRepository warehouseCloseOutRepository)
        {
            this.supplierDetailsMapper = supplierDetailsMapper;
            this.companyRepository = companyRepository;
            this.companyMapper = companyMapper;
            this.warehouseMapper = warehouseMapper;
            this.purchaseOrderRepository = purchaseOrderRepository;
            this.dataService = dataService;
            this.serialMapper = serialMapper;
            this.deltaMapper = deltaMapper;
            this.warehouseCloseOutRepository = warehouseCloseOutRepository;
            this.purchasedProductMapper = purchasedProductMapper;
            this.supplierMapper = supplierMapper;
        }

        /// <summary>
        /// Only warehouses and suppliers allowed for userId fill the choice lists; the note's own
        /// Warehouse and Supplier are mapped separately, whatever those lists contain.
        /// </summary>
        public CALVILIO.POS.Bus.Warehouse.DTOs.IncomingDeliveryNoteForEditionDTO Map(Domain.Warehouse.IncomingDeliveryNote source, int userId)
        {
            var company = this.companyRepository.Get();
            var allowedWarehouses = this.dataService.GetWarehousesBy(userId).ToArray();
            var warehouses = allowedWarehouses.Select(warehouseMapper.Map).ToArray();

            // Gives one entry per allowed warehouse. Date keeps only the calendar day of the last
            // close-out, with the time of day dropped.
            var warehouseCloseDates = allowedWarehouses.Select(x => new CALVILIO.POS.Bus.Warehouse.DTOs.WarehouseCloseDateDTO()
            {
                WarehouseId = x.Id,
                Date = this.warehouseCloseOutRepository.GetLastCloseOutDate(x.Id).Date
            }).ToArray();


            var allowedSuppliers = this.dataService.GetSuppliersBy(userId).Select(supplierMapper.Map).ToArray();

            var dto = new CALVILIO.POS.Bus.Warehouse.DTOs.IncomingDeliveryNoteForEditionDTO
            {
                Id = source.Id,
                SupplierDocumentNumber = source.SupplierDocumentNumber,
                Date = source.Date,
                Supplier = this.supplierDetailsMapper.Map(source.Supplier),
                ExistingWarehouses = warehouses,
                Warehouse = this.warehouseMapper.Map(source.Warehouse),
                Lines = this.MapLines(source),
                ExistingSuppliers = allowedSuppliers,
                CashDiscount = source.CashDiscount,
                DiscountPercentage = source.DiscountRate * 100,
                Company = this.companyMapper.Map(company),
                Notes = source.Notes,
                InvoiceId = source.Invoice != null ? source.Invoice.Id : 0,
                InvoiceDocumentNumber = source.Invoice != null ? FormatDocumentNumber(source.Invoice) : string.Empty,
                SerialNumber = source.SerialNumber != null ? this.serialMapper.Map(source.SerialNumber) : new SerialNumberDTO(),
                TaxDeltas = source.TaxAdjustment.Select(x => this.deltaMapper.Map(x)).ToArray(),
                ExistingWarehouseCloseDates = warehouseCloseDates,
                Status = source.Status
            };

            return dto;
        }

        /// <summary>
        /// The orders list is created fresh here and passed to every line, so the order cache lives
        /// only for one note and is never shared across calls.
        /// </summary>
        private CALVILIO.POS.Bus.Warehouse.DTOs.IncomingDeliveryNoteLineForEditionDTO[] MapLines(Domain.Warehouse.IncomingDeliveryNote source)
        {
            var orders = new List<PurchaseOrder>();

            return source.Lines.Select(line => MapLine(line, GetPurchaseOrderReference(line.PurchaseOrderLineId, orders))).ToArray();
        }

        private string GetPurchaseOrderReference(System.Nullable<int> purchaseOrderLineId, System.Collections.Generic.List<CALVILIO.POS.Domain.Warehouse.PurchaseOrder> orders)
        {
            if (!purchaseOrderLineId.HasValue)
                return string.Empty;

            var order = orders.SingleOrDefault(x => x.Lines.Any(line => line.Id == purchaseOrderLineId.Value));
            if (order == null)
            {
                order = this.purchaseOrderRepository.FindByLineId(purchaseOrderLineId.Value);
                orders.Add(order);
            }
            return string.Format("{0}/{1}", order.SerialNumber.SerieName, order.SerialNumber.Number);
        }

        /// <summary>
        /// Gives the internal serie/number of the invoice. When the supplier's own document number
        /// is present, it is appended after " - ".
        /// </summary>
        private string FormatDocumentNumber(CALVILIO.POS.Domain.Warehouse.PurchaseInvoice invoice)
        {
            if (string.IsNullOrEmpty(invoice.SupplierDocumentNumber))
                return "{0}/{1}".F(invoice.SerialNumber.SerieName, invoice.SerialNumber.Number);
            else
                return "{0}/{1} - {2}".F(invoice.SerialNumber.SerieName, invoice.SerialNumber.Number, invoice.SupplierDocumentNumber);
        }

        /// <summary>
        /// Each line's Lot is read without a null check, so every line must carry one; its Id and
        /// number are copied into a fresh LotInDocumentDTO.
        /// </summary>
        private CALVILIO.POS.Bus.Warehouse.DTOs.IncomingDeliveryNoteLineForEditionDTO MapLine(Domain.Warehouse.IncomingDeliveryNoteLine line, string purchaseOrderReference)
        {
            var dto = new CALVILIO.POS.Bus.Warehouse.DTOs.IncomingDeliveryNoteLineForEditionDTO
            {
                Id = line.Id,
                Product = this.purchasedProductMapper.Map(line.Product),
                QuantityInPurchaseUnit = line.QuantityInPurchaseUnit,
                PricePerPurchaseUnit = line.PricePerPurchaseUnit,
                CashDiscount = line.CashDiscount,
                DiscountPercentage = line.DiscountPercentage,
                PurchaseOrderLineId = line.PurchaseOrderLineId,
                PurchaseOrderReference = purchaseOrderReference,
                HasPurchaseConditionApplied = line.HasPurchaseConditionApplied,
                Notes = line.Notes,
                Lot = new LotInDocumentDTO
                {
                    Id = line.Lot.LotId,
                    Number = line.Lot.LotNumber
                }
            };

            return dto;
        }
    }
}
