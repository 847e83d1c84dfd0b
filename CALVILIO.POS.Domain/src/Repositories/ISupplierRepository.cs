/*
 * Extends the generic supplier repository with a check whether a supplier id has associated
 * documents.
 */
using System;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ISupplierRepository : IRepository<Supplier>
    {
        bool HasAssociatedDocuments(Int32 supplierId);
    }
}
