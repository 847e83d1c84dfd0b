/*
 * Extends the generic purchase invoice repository with lookups by date, by supplier reference and
 * by serie and number.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IPurchaseInvoiceRepository : IRepository<PurchaseInvoice>
    {
        /// <summary>
        /// All three filters are required, with no defaults, unlike the sales invoice query.
        /// </summary>
        IEnumerable<PurchaseInvoice> FindByDate(DateTime businessDay, 
                                                Int32[] workplaceIds, 
                                                Boolean includeProcessed);

        /// <summary>
        /// Takes the supplier id together with the reference text, so the same reference from
        /// different suppliers stays apart.
        /// </summary>
        IEnumerable<PurchaseInvoice> FindBySupplierReference(Int32 supplierId, 
                                                             String supplierReference);

        PurchaseInvoice FindBySerialNumber(String serie, Int32 number);
    }
}
