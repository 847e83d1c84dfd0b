/*
 * Imports suppliers keyed by integration id, after the AssertStockModuleIsEnabled check. A missing
 * supplier is created under the given id with its Cif and fiscal name and empty remaining fields,
 * and the same update path then runs for new and existing suppliers alike. Cif and fiscal name are
 * always overwritten, while optional fields change only when present in the document. Address
 * parts are merged with the stored ones, and a contact person name goes to the default contact,
 * which is added if none exists. Each supplier is flushed and evicted individually, and suppliers
 * with a deletion date are ordered before those without one.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.Stack.Persistence;
using System;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class SupplierImporter<TDocument>(
        log4net.ILog logger, 
        IDocumentValidator<TDocument> validator, 
        IModelReader<TDocument> reader,
        IObjectPersister<ServerSettings> settingsStore)
        : Importer<TDocument, SupplierModel>(logger, validator, reader, settingsStore)
    {
        protected override string ElementName => "Suppliers";

        protected override void SaveItem(SupplierModel model, GlobalData global)
        {
            // The check runs for every item, before any lookup.
            AssertStockModuleIsEnabled();
            var supplier = UnitOfWork.CurrentSession.Get<Supplier>(model.Id);
            if (supplier == null)
            {
                supplier = new Supplier(model.Cif, model.FiscalName, string.Empty, string.Empty, string.Empty, string.Empty, false, new Address(string.Empty, string.Empty, string.Empty, string.Empty)).SetIdFromIntegrationServices(model.Id);
                // The deletion date is set before Replicate so that a new supplier is inserted
                // with it. It is set again at the end for new and existing suppliers.
                UpdateDeletionDate(supplier, model.DeletionDate);
                UnitOfWork.CurrentSession.Replicate(supplier, NHibernate.ReplicationMode.Exception);
            }

            // From here on, each XOptional field is applied only when its element was present, so
            // an absent field keeps the stored value.
            supplier.Cif = model.Cif;
            supplier.FiscalName = model.FiscalName;
            model.ApplySurcharge.IfPresent(apply => { supplier.ApplySurcharge = apply; });
            model.AccountCode.IfPresent(code => { supplier.AccountCode = code; });
            model.BusinessName.IfPresent(businessName => { supplier.BusinessName = businessName; });
            model.Email.IfPresent(email => { supplier.Email = email; });
            model.Telephone.IfPresent(telephone => { supplier.Telephone = telephone; });
            model.Web.IfPresent(web => { supplier.Web = web; });
            SetAddress(supplier, model);
            // When no default contact exists, a contact is built from the supplier's telephone,
            // email and address (already updated above) and appended to the existing contacts. The
            // name is then applied through DefaultContact.
            model.ContactPerson.IfPresent(contactPerson => {
                supplier.DefaultContact.IfEmpty(() =>
                {
                    var contact = new ContactPerson(contactPerson, supplier.Telephone, supplier.Email, supplier.Address, []);
                    supplier.SetContactPersons([.. supplier.ContactPersons, .. contact.AsArray()]);
                });
                supplier.DefaultContact.Apply(c => c.Name = contactPerson);
                
            });
            model.Notes.IfPresent(notes => { supplier.Notes = notes; });
            model.ShowSupplierProductsInPurchaseDocumentOnly.IfPresent(s => { supplier.ShowSupplierProductsInPurchaseDocumentOnly = s; });
            model.WarnIfPurchaseDocumentAlreadyExists.IfPresent(w => { supplier.WarnIfPurchaseDocumentAlreadyExists = w; });
            UpdateDeletionDate(supplier, model.DeletionDate);

            UnitOfWork.CurrentSession.Flush();
            UnitOfWork.CurrentSession.Evict(supplier);
        }

        protected override string FormatErrorMessage(SupplierModel item) =>
            Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_SUPPLIER, item.Id, item.FiscalName);

        protected override Func<SupplierModel, object> SortExpression => 
            x => x.DeletionDate.IsPresent && x.DeletionDate.HasValue ? x.DeletionDate.Value : DateTime.MaxValue;

        /// <summary>
        /// A new Address is built from each part of the model that is present, and stored parts
        /// fill the rest. For example, a model with only City keeps the stored street, region and
        /// zip code.
        /// </summary>
        private static void SetAddress(Supplier supplier, SupplierModel model)
        {
            var street = model.Street.IsPresent ? model.Street.Value : supplier.Address.Street;
            var city = model.City.IsPresent ? model.City.Value : supplier.Address.City;
            var region = model.Region.IsPresent ? model.Region.Value : supplier.Address.Region;
            var zipcode = model.ZipCode.IsPresent ? model.ZipCode.Value : supplier.Address.ZipCode;
            supplier.Address = new Address(street, city, region, zipcode);
        }
    }
    
    [SerializeAs("Supplier")]
    public class SupplierModel
    {
        public int Id { get; set; }
        /// <summary>
        /// XOptionalNullable tells an absent element apart from one that is present but null, and
        /// the sort key and UpdateDeletionDate both receive that distinction.
        /// </summary>
        public XOptionalNullable<DateTime> DeletionDate { get; set; }
        public string FiscalName { get; set; }
        public XOptional<string> BusinessName { get; set; }
        public string Cif { get; set; }
        public XOptional<string> Street { get; set; }
        public XOptional<string> City { get; set; }
        public XOptional<string> Region { get; set; }
        public XOptional<string> ZipCode { get; set; }
        public XOptional<string> AccountCode { get; set; }
        public XOptional<bool> ApplySurcharge { get; set; }
        public XOptional<string> Email { get; set; }
        public XOptional<string> Telephone { get; set; }
        public XOptional<string> Web { get; set; }
        public XOptional<string> ContactPerson { get; set; }
        public XOptional<string> Notes { get; set; }
        public XOptional<bool> ShowSupplierProductsInPurchaseDocumentOnly { get; set; }
        public XOptional<bool> WarnIfPurchaseDocumentAlreadyExists { get; set; }
    }
}
