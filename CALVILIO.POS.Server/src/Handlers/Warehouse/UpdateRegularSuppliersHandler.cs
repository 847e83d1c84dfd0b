/*
 * Links a supplier as a regular supplier of each requested product and then records an audit
 * event. Products are loaded by id and only Product instances are kept. Each product that lacks a
 * link to this supplier gets a new RegularSupplier with the default priority. Existing links and
 * their priorities are left as they are, and nothing is removed.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Warehouse;

public class UpdateRegularSuppliersHandler : AutoCommitMessageHandler<UpdateRegularSuppliersRequest>
{
    private readonly IProductRepository productRepository;
    private readonly ISupplierRepository supplierRepository;
    private readonly IRegularSupplierRepository regularSupplierRepository;
    private readonly IAuditEventDAO auditory;

    public UpdateRegularSuppliersHandler(
        IProductRepository productRepository,
        IAuditEventDAO auditory,
        ISupplierRepository supplierRepository,
        IRegularSupplierRepository regularSupplierRepository)
    {
        this.productRepository = productRepository;
        this.auditory = auditory;
        this.supplierRepository = supplierRepository;
        this.regularSupplierRepository = regularSupplierRepository;
    }

    protected override AbstractMessage Process(UpdateRegularSuppliersRequest request)
    {
        // OfType drops any loaded item that is not a Product, so such ids are skipped silently.
        var products = productRepository
            .LoadByIds(
                request.Products.Select(x => x.Id).ToArray()
            )
            .OfType<Product>();

        // Loaded once and shared by every new link created below.
        var supplier = supplierRepository.FindById(request.Supplier.Id);

        products.ToList().ForEach(
            product =>
            {                
                // Links are compared by supplier id, with one repository query per product, so
                // repeating the request does not create duplicate links.
                if (!regularSupplierRepository.FindByProductId(product.Id).Select(x => x.Supplier.Id).Contains(request.Supplier.Id))
                    regularSupplierRepository.Save(new RegularSupplier(product, supplier, RegularSupplier.DEFAULT_PRIORITY));
            }
        );

        // The audit event is registered even when no new link was saved.
        auditory.Register(
            Services.Audit.Event(AuditEventType.RegularSuppliers_Update, request)
                .Text(Res.Msg.MSG_REGULAR_SUPPLIERS_UPDATED)
                .Details(Services.Audit.Details(request))
        );

        return new UpdateRegularSuppliersResponse();
    }
}
