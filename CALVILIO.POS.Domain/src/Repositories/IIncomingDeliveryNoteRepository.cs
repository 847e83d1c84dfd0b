/*
 * Extends the generic incoming delivery note repository with lookups by ids, by date, by supplier
 * reference, by serie and number, and for drafts of one purchase order. It also offers two ways to
 * load a single note by id.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IIncomingDeliveryNoteRepository : IRepository<IncomingDeliveryNote>
    {
        IEnumerable<IncomingDeliveryNote> FindByIds(Int32[] ids);

        /// <summary>
        /// Unlike the sales-side delivery note query, all three filters are required here and none
        /// has a default.
        /// </summary>
        IEnumerable<IncomingDeliveryNote> FindByDate(DateTime date, 
                                        Int32[] workplaceIds,
                                        Boolean includeProcessed);

        IEnumerable<IncomingDeliveryNote> FindBySupplierReference(Int32 supplierId, String supplierReference);
        IEnumerable<IncomingDeliveryNote> FindDraftsByPurchaseOrderId(Int32 purchaseOrderId);
        IncomingDeliveryNote FindBySerialNumber(String serie, Int32 number);

        /// <summary>
        /// Use this load when the note will be changed and GetForReadOnly when it will only be
        /// read. Both take the same Int32 id.
        /// </summary>
        IncomingDeliveryNote GetForModification(Int32 id);
        IncomingDeliveryNote GetForReadOnly(Int32 id);
    }
}
