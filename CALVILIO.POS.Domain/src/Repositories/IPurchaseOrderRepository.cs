/*
 * Extends the generic purchase order repository with several lookups: by line id, undelivered
 * orders, by date, by supplier reference, by ids, and by serie and number. It also offers two ways
 * to load one order by id.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IPurchaseOrderRepository : IRepository<PurchaseOrder>
    {
        /// <summary>
        /// Finds the order that owns a given line id.
        /// </summary>
        PurchaseOrder FindByLineId(Int32 lineId);

        /// <summary>
        /// Both filters are Maybe, so undelivered orders can be searched by supplier, by warehouse,
        /// by both, or by neither.
        /// </summary>
        IEnumerable<PurchaseOrder> FindUndeliveredOrdersBy(Maybe<SupplierDetails> supplier, 
                                                           Maybe<Warehouse.Warehouse> warehouse);

        /// <summary>
        /// All three filters are required, as in the other purchase-side date queries.
        /// </summary>
        IEnumerable<PurchaseOrder> FindByDate(DateTime date, 
                                              Int32[] workplaceIds, 
                                              Boolean includeProcessed);

        IEnumerable<PurchaseOrder> FindBySupplierReference(Int32 supplierId, 
                                                           String supplierReference);
                                                           
        IEnumerable<PurchaseOrder> FindByIds(Int32[] ids);
        PurchaseOrder FindBySerialNumber(String serie, Int32 number);
        /// <summary>
        /// Use this load when the order will be changed and GetForReadOnly when it will only be
        /// read. Both take the same Int32 id.
        /// </summary>
        PurchaseOrder GetForModification(Int32 id);
        PurchaseOrder GetForReadOnly(Int32 id);
    }
}
