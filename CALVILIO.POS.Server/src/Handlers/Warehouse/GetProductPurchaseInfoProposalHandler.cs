/*
 * Proposes a purchase unit and price for a product bought from a supplier at a warehouse on a
 * date. It builds a list of candidate units, either from the supplier's purchase conditions or
 * from every unit in the measurement system of the product's purchase unit. One unit is then
 * chosen by precedence: supplier reference, then the product's purchase unit, then the first
 * candidate. The price is asked for that chosen unit, and both the candidates and the choice are
 * mapped to DTOs.
 */
using System;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class GetProductPurchaseInfoProposalHandler : AutoCommitMessageHandler<GetProductPurchaseInfoProposalRequest>
    {
        private readonly IPurchaseInfoService service;
        private readonly IProductRepository productRepository;
        private readonly ISystemOfMeasurementRepository systemOfMeasurementRepository;
        /// <summary>
        /// Converts both the candidate list and the chosen unit into DTOs for the response.
        /// </summary>
        private readonly IMapper<UnitOfMeasurement, Bus.SystemManagement.DTOs.UnitOfMeasurementDTO> unitsMapper;
        private readonly IRegularSupplierRepository regularSupplierRepository;

        public GetProductPurchaseInfoProposalHandler(IPurchaseInfoService service,
            ISystemOfMeasurementRepository systemOfMeasurementRepository,
            IProductRepository productRepository,
            IMapper<UnitOfMeasurement, Bus.SystemManagement.DTOs.UnitOfMeasurementDTO> unitsMapper,
            IRegularSupplierRepository regularSupplierRepository)
        {
            this.service = service;
            this.systemOfMeasurementRepository = systemOfMeasurementRepository;
            this.productRepository = productRepository;
            this.unitsMapper = unitsMapper;
            this.regularSupplierRepository = regularSupplierRepository;
        }
        
        protected override AbstractMessage Process(GetProductPurchaseInfoProposalRequest request)
        {
            var product = productRepository.FindById(request.ProductId);

            // Every later step reads product.PurchaseUnit.Id, so a product without a purchase
            // unit, or with an id of zero or less, is rejected here.
            Check.Require(product.PurchaseUnit != null && product.PurchaseUnit.Id > 0, "El producto no tiene unidad de compra");

            // When the product has no regular-supplier record for this supplier, an empty
            // RegularSupplier stands in. The reference and condition lookups then run on it
            // instead of on null.
            var regularSupplier = regularSupplierRepository.FindBy(request.ProductId, request.SupplierId) ?? new RegularSupplier();

            // Condition units are used only when the request asks for them and the purchase is not
            // internal. Otherwise every unit of the purchase unit's system is offered. Distinct
            // and OrderBy by id keep one entry per unit in a stable order when several conditions
            // share a unit.
            var purchaseConditions = (request.OnlyUnitsWithPurchaseCondition && !service.IsInternalPurchase(request.WarehouseId, request.SupplierId))
                ? regularSupplier.GetPurchaseConditions(request.WarehouseId, request.Date)
                    .Select(x => x.Unit)
                    .Distinct()
                    .OrderBy(x => x.Id)
                    .ToArray()
                : systemOfMeasurementRepository.GetSystemByUnit(product.PurchaseUnit.Id)
                    .GetAllUnits()
                    .ToArray();

            // por referencia tiene precedencia sobre los demás criterios
            
            var purchaseUnit = GetSupplierReferenceUnit(regularSupplier, request.Reference) ?? 

                               // solo en el caso de que no haya uen referencia seleccionamos la que haya en compra
                               purchaseConditions.FirstOrDefault(x => x.Id == product.PurchaseUnit.Id) ??
                               
                               // sino la que tengamos activa
                               purchaseConditions.FirstOrDefault() ??              
                               
                               // esto no deberia pasar nunca
                               product.PurchaseUnit;
            
            // The price is for the chosen unit, which can differ from the product's purchase unit.
            // For example, if the reference maps to unit 5, the proposal is priced in unit 5.
            var priceProposal = service.GetPriceProposal(request.ProductId, purchaseUnit.Id,
                request.WarehouseId, request.SupplierId, request.Date);

            // The chosen unit can be missing from ExistingPurchaseUnits when it came from a
            // supplier reference or from the final product.PurchaseUnit fallback.
            return new GetProductPurchaseInfoProposalResponse()
            {
                Proposal = new ProductPurchaseInfoProposalDTO()
                {
                    ExistingPurchaseUnits = purchaseConditions.Select(unitsMapper.Map).ToArray(),
                    PurchaseUnit = unitsMapper.Map(purchaseUnit),
                    PriceProposal = priceProposal
                }
            };
        }

        /// <summary>
        /// Takes the first supplier reference whose text equals searchWith under string.Equals,
        /// which is ordinal and case-sensitive. It returns that reference's unit, or null when
        /// nothing matches; a null searchWith never matches.
        /// </summary>
        private UnitOfMeasurement GetSupplierReferenceUnit(RegularSupplier regularSupplier, string searchWith)
        {
            var reference = regularSupplier.GetReferences().FirstOrDefault(x => x.Reference.Equals(searchWith));

            return reference?.Unit;
        }
    }
}
