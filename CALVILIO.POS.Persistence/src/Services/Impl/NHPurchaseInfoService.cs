/*
 * Builds purchase-entry suggestions for a product at a warehouse: the previous purchase of it,
 * which supplier to restock from, and a proposed price with discounts and supplier reference.
 * Price proposals choose a source in order. Internal-purchase pricing applies when the supplier
 * and the warehouse both map to internal parties. Last-purchase data applies when the product has
 * no regular supplier record or that record has no purchase conditions. Otherwise the purchase
 * condition for the warehouse, unit and date is used.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using NHibernate.Transform;
using System;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public class NHPurchaseInfoService : IPurchaseInfoService
    {
        private readonly IRegularSupplierRepository repository;
        private readonly IQueryProvider queryProvider;
        private readonly IInternalSupplierRepository internalSupplierRepository;
        private readonly IInternalCustomerRepository internalCustomerRepository;

        public NHPurchaseInfoService(IRegularSupplierRepository repository, IQueryProvider queryProvider, IInternalSupplierRepository internalSupplierRepository, IInternalCustomerRepository internalCustomerRepository)
        {
            this.repository = repository;
            this.queryProvider = queryProvider;
            this.internalSupplierRepository = internalSupplierRepository;
            this.internalCustomerRepository = internalCustomerRepository;
        }

        public PreviousPurchaseDTO GetPreviousPurchase(int deliveryNoteId, DateTime date, int supplierId, int warehouseId, int productId, int unitId)
        {
            // UniqueResult yields null when no row matches and throws if the query returns more
            // than one row.
            return queryProvider.GetNamedQuery("GetPreviousPurchase")
                .SetParameter("deliveryNoteId", deliveryNoteId)
                .SetParameter("date", date)
                .SetParameter("supplierId", supplierId)
                .SetParameter("warehouseId", warehouseId)
                .SetParameter("productId", productId)
                .SetParameter("unitId", unitId)
                .SetResultTransformer(Transformers.AliasToBean<PreviousPurchaseDTO>())
                .UniqueResult<PreviousPurchaseDTO>();
        }

        public int? GetDefaultRegularSupplierId(int warehouseId, int productId, DateTime fromDate)
        {
            // The warehouse's configured search mode decides which database function picks the
            // supplier in the next query.
            var searchMode =
                UnitOfWork.CurrentSession.CreateSQLQuery("select RestockSupplierSearchMode from Warehouse where Id = :warehouseId")
                    .SetParameter("warehouseId", warehouseId)
                    .UniqueResult<SupplierSearchMode>();

            // Mode 2 prefers the supplier with the best last purchase price, and mode 1 the
            // supplier with the best purchase conditions from fromDate. Both fall back to the
            // default regular supplier when their function yields null, and any other mode uses
            // the default directly. The result is null when no function finds a supplier.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select CASE :searchMode
		  WHEN 2 THEN coalesce(dbo.getBestLastPurchasePriceSupplierId(:warehouseId, :productId), dbo.getDefaultRegularSupplierId(:warehouseId, :productId))
		  WHEN 1 THEN coalesce(dbo.getBestPurchaseConditionsSupplierId(:warehouseId, :productId, :fromDate), dbo.getDefaultRegularSupplierId(:warehouseId, :productId))
		  ELSE dbo.getDefaultRegularSupplierId(:warehouseId, :productId)
		END as SupplierId
")
            .SetParameter("productId", productId)
            .SetParameter("warehouseId", warehouseId)
            .SetParameter("searchMode", searchMode)
            .SetParameter("fromDate", fromDate)
            .UniqueResult<int?>();
        }

        public PriceProposalDTO GetPriceProposal(int productId, int unitId, int warehouseId, int supplierId, DateTime date)
        {
            // Internal purchases are checked first, so their pricing wins even when a regular
            // supplier record with purchase conditions exists.
            if (IsInternalPurchase(warehouseId, supplierId))
            {
                return GetPriceProposalForInternalPurchase(productId, unitId, warehouseId, supplierId);
            }
            var supplier = repository.FindBy(productId, supplierId);
            if (supplier == null)
            {
                return GetLastPurchaseInfoForProposal(productId, unitId, warehouseId, supplierId);
            }
            SupplierReference reference = supplier.GetReference(unitId);
            if (!supplier.HasAnyPurchaseCondition())
            {
                // GetLastPurchaseInfoForProposal returns an empty DTO rather than null, so the
                // reference can be assigned without a check.
                var lastPurchase = GetLastPurchaseInfoForProposal(productId, unitId, warehouseId, supplierId);
                lastPurchase.SupplierReference = reference != null ? reference.Reference : "";
                return lastPurchase;
            }
            // A null condition still yields a proposal, with zero price, cash discount and
            // discount percentage, and IsFromPurchaseCondition false.
            PurchaseCondition condition = supplier.GetPurchaseCondition(warehouseId, unitId, date);
            // DiscountRate is multiplied by 100 for DiscountPercentage, so a rate of 0.05 is
            // proposed as 5.
            return new PriceProposalDTO
            {
                ProductId = productId,
                UnitId = unitId,
                SupplierReference = reference != null ? reference.Reference : "",
                CashDiscount = condition != null ? condition.CashDiscount : 0,
                DiscountPercentage = condition != null ? condition.DiscountRate * 100 : 0,
                Price = condition != null ? condition.Price : 0
                ,
                IsFromPurchaseCondition = condition != null
            };
        }

        private PriceProposalDTO GetPriceProposalForInternalPurchase(int productId, int unitId, int warehouseId, int supplierId)
        {
            // The unit is not a query parameter here; unitId only fills the fallback DTO.
            var priceProposal = queryProvider
                .GetNamedQuery("GetPriceProposalForInternalPurchase")
                .SetParameter("productId", productId)
                .SetParameter("warehouseId", warehouseId)
                .SetParameter("supplierId", supplierId)
                .SetResultTransformer(Transformers.AliasToBean(typeof(PriceProposalDTO)))
                .UniqueResult<PriceProposalDTO>();

            // With no row, the empty proposal is still flagged as coming from a purchase
            // condition, while its price and discounts stay at their defaults.
            if (priceProposal == null)
            {
                priceProposal = new PriceProposalDTO();
                priceProposal.ProductId = productId;
                priceProposal.UnitId = unitId;
                priceProposal.IsFromPurchaseCondition = true;
            }
            return priceProposal;
        }

        public bool IsInternalPurchase(int warehouseId, int supplierId)
        {
            Maybe<InternalSupplier> supplier = internalSupplierRepository.FindBySupplierId(supplierId);
            Maybe<InternalCustomer> customer = internalCustomerRepository.FindByWarehouseId(warehouseId);

            // Both lookups must find a value: an internal supplier alone, or a warehouse with an
            // internal customer alone, counts as a regular purchase.
            return supplier.HasValue && customer.HasValue;
        }

        private PriceProposalDTO GetLastPurchaseInfoForProposal(int productId, int unitId, int warehouseId, int supplierId)
        {
            var result = queryProvider.GetNamedQuery("GetLastPurchaseInfo")
                .SetParameter("productId", productId)
                .SetParameter("unitId", unitId)
                .SetParameter("warehouseId", warehouseId)
                .SetParameter("supplierId", supplierId)
                .SetResultTransformer(Transformers.AliasToBean(typeof(PriceProposalDTO)))
                .UniqueResult<PriceProposalDTO>();

            // When there is no earlier purchase, the DTO carries only the product and unit ids, so
            // callers always get an object to fill.
            if (result == null)
            {
                result = new PriceProposalDTO();
                result.ProductId = productId;
                result.UnitId = unitId;
            }

            return result;
        }
    }
}
