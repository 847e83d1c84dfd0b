/*
 * Reads purchase invoice, incoming delivery note and per-product purchase rows from the database
 * by id and returns them as DTOs. Each public method splits its ids with Partition(1000), runs one
 * query per resulting group and concatenates the rows. The first two methods use named queries
 * from the injected query provider. The product-purchase methods send inline SQL over
 * ProductPurchases through the current unit-of-work session, so they need an active unit of work
 * when called.
 */
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using NHibernate.Transform;
using System.Linq;
using System.Collections.Generic;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public class NHPurchaseDocumentDAO : IPurchaseDocumentDAO
    {
        /// <summary>
        /// Source of the named queries; the inline SQL methods do not use it.
        /// </summary>
        private readonly IQueryProvider queryProvider;
        public NHPurchaseDocumentDAO(IQueryProvider queryProvider)
        {
            this.queryProvider = queryProvider;
        }

        public IEnumerable<PurchaseInvoiceDetailsDTO> GetInvoiceDetails(params int[] purchaseInvoiceIds)
        {
            // ToArray runs every group's query at once, while the session is still available,
            // instead of leaving execution to whoever enumerates the result later. AliasToBean
            // fills each DTO by setting the property whose name matches a column alias.
            return purchaseInvoiceIds.Partition(1000).SelectMany(ids => queryProvider.GetNamedQuery("PurchaseInvoiceDetailsByIds").
                SetParameterList("invoiceIds", ids).SetResultTransformer(Transformers.AliasToBean<PurchaseInvoiceDetailsDTO>()).List<PurchaseInvoiceDetailsDTO>()).ToArray();
        }

        public IEnumerable<IncomingDeliveryNoteDetailsDTO> GetDeliveryNoteDetails(params int[] noteIds)
        {
            // Same batching and mapping as GetInvoiceDetails, but the named query's list parameter
            // is called noteIds.
            return noteIds.Partition(1000).SelectMany(ids => queryProvider.GetNamedQuery("IncomingDeliveryNoteDetailsByIds").
                SetParameterList("noteIds", ids).SetResultTransformer(Transformers.AliasToBean<IncomingDeliveryNoteDetailsDTO>()).List<IncomingDeliveryNoteDetailsDTO>()).ToArray();
        }

        public IEnumerable<ProductPurchaseDetailsDTO> GetProductPurchasesByInvoiceIds(params int[] purchaseInvoiceIds)
        {
            // The selected column names must match ProductPurchaseDetailsDTO property names for
            // AliasToBean to populate them, so a column added here needs a matching property.
            return purchaseInvoiceIds.Partition(1000).SelectMany(ids => UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	InvoiceId,
	InvoiceDate,
	InvoiceSerie,
	InvoiceNumber,
	InvoiceSupplierDocumentNumber,
	InvoiceStatus,
	PaidAmount,
	PendingAmount,
	DeliveryNoteId,
	DeliveryNoteDate,
	DeliveryNoteSerie,
	DeliveryNoteNumber,
	DeliveryNoteSupplierDocumentNumber,
	SupplierFiscalName,
	SupplierCif,
	SupplierAccountCode,
	WarehouseName,
	WarehouseFiscalName,
	WarehouseCif,
	ProductId,
	ProductName,
	ProductSupplierReference,
	QuantityInPurchaseUnit,
	UnitName,
	UnitToBaseFactor,
	UnitSystemName,
	PricePerPurchaseUnit,
	VatPercentage,
	SurchargePercentage,
	CashDiscount,
	DiscountPercentage,
	GrossAmount,
	NetAmount,
	DeliveryNoteCashDiscount,
	DeliveryNoteDiscountPercentage,
	ProductFamily,
	ProductMajorGroup
from ProductPurchases 
where InvoiceId in (:ids)")
                .SetParameterList("ids", ids)
                .SetResultTransformer(Transformers.AliasToBean<ProductPurchaseDetailsDTO>())
                .List<ProductPurchaseDetailsDTO>())
                .ToArray();
        }

        public IEnumerable<ProductPurchaseDetailsDTO> GetProductPurchasesByDeliveryNoteIds(params int[] deliveryNoteIds)
        {

            // Same columns and mapping as the invoice variant, filtered by DeliveryNoteId instead,
            // so rows whose DeliveryNoteId is NULL never match the IN list.
            return deliveryNoteIds.Partition(1000).SelectMany(ids => UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	InvoiceId,
	InvoiceDate,
	InvoiceSerie,
	InvoiceNumber,
	InvoiceSupplierDocumentNumber,
	InvoiceStatus,
	PaidAmount,
	PendingAmount,
	DeliveryNoteId,
	DeliveryNoteDate,
	DeliveryNoteSerie,
	DeliveryNoteNumber,
	DeliveryNoteSupplierDocumentNumber,
	SupplierFiscalName,
	SupplierCif,
	SupplierAccountCode,
	WarehouseName,
	WarehouseFiscalName,
	WarehouseCif,
	ProductId,
	ProductName,
	ProductSupplierReference,
	QuantityInPurchaseUnit,
	UnitName,
	UnitToBaseFactor,
	UnitSystemName,
	PricePerPurchaseUnit,
	VatPercentage,
	SurchargePercentage,
	CashDiscount,
	DiscountPercentage,
	GrossAmount,
	NetAmount,
	DeliveryNoteCashDiscount,
	DeliveryNoteDiscountPercentage,
	ProductFamily,
	ProductMajorGroup
from ProductPurchases 
where DeliveryNoteId in (:ids)")
                .SetParameterList("ids", ids)
                .SetResultTransformer(Transformers.AliasToBean<ProductPurchaseDetailsDTO>())
                .List<ProductPurchaseDetailsDTO>())
                .ToArray();
        }
    }
}
