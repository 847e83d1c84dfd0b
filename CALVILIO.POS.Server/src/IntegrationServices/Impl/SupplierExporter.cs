/*
 * Turns the stored suppliers into SupplierModel rows for export, flattening the address and the
 * default contact's name into single fields. Most optional fields are wrapped as Found, so they
 * are written out even when empty. SupplierImporter treats a present field as a value to
 * overwrite, so these exports round-trip the stored text.
 */
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.Stack.Persistence;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    /// <summary>
    /// Exports every supplier, including deleted ones, with DeletionDate carrying the deletion
    /// state.
    /// </summary>
    public class SupplierExporter<TDocument>(IModelWriter<TDocument> writer)
        : MasterDataExporter<TDocument, SupplierModel>(writer)
    {
        /// <summary>
        /// The same element name that SupplierImporter reads, so an exported file can be fed back
        /// to it.
        /// </summary>
        protected override string ElementName => "Suppliers";

        /// <summary>
        /// DeletionDate uses AsOptional because it is nullable, while the other optional fields use
        /// AsFound. A supplier with no default contact exports ContactPerson as a Found empty
        /// string. Fed back to SupplierImporter, that present value creates a default contact with
        /// an empty name.
        /// </summary>
        protected override IEnumerable<SupplierModel> GetItemsToExport(ExportMasterDataParamsDTO @params) =>
            UnitOfWork.CurrentSession.QueryOver<Supplier>()
                .List().Select(supplier => new SupplierModel
                {
                    Id = supplier.Id,
                    DeletionDate = supplier.DeletionDate.AsOptional(nameof(SupplierModel.DeletionDate)),
                    FiscalName = supplier.FiscalName,
                    BusinessName = supplier.BusinessName.AsFound(nameof(SupplierModel.BusinessName)),
                    Cif = supplier.Cif,
                    Street = supplier.Address.Street.AsFound(nameof(SupplierModel.Street)),
                    City = supplier.Address.City.AsFound(nameof(SupplierModel.City)),
                    Region = supplier.Address.Region.AsFound(nameof(SupplierModel.Region)),
                    ZipCode = supplier.Address.ZipCode.AsFound(nameof(SupplierModel.ZipCode)),
                    AccountCode = supplier.AccountCode.AsFound(nameof(SupplierModel.AccountCode)),
                    ApplySurcharge = supplier.ApplySurcharge.AsFound(nameof(SupplierModel.ApplySurcharge)),
                    Email = supplier.Email.AsFound(nameof(SupplierModel.Email)),
                    Telephone = supplier.Telephone.AsFound(nameof(SupplierModel.Telephone)),
                    Web = supplier.Web.AsFound(nameof(SupplierModel.Web)),
                    ContactPerson = supplier.DefaultContact.Convert(x => x.Name).GetValueOr("").AsFound(nameof(SupplierModel.ContactPerson)),
                    Notes = supplier.Notes.AsFound(nameof(SupplierModel.Notes)),
                    ShowSupplierProductsInPurchaseDocumentOnly = supplier.ShowSupplierProductsInPurchaseDocumentOnly.AsFound(nameof(SupplierModel.ShowSupplierProductsInPurchaseDocumentOnly)),
                    WarnIfPurchaseDocumentAlreadyExists = supplier.WarnIfPurchaseDocumentAlreadyExists.AsFound(nameof(SupplierModel.WarnIfPurchaseDocumentAlreadyExists))
                });
    }
}
