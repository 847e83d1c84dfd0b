/*
 * Supplier record with fiscal data, contact channels, purchasing options, point-of-sale group
 * assignment and a list of contact persons tied to warehouses. SetContactPersons replaces the
 * contacts as a whole: it validates, then removes, updates and adds, in that order. A lookup by
 * warehouse falls back first to a default contact and then to the supplier's own email.
 * ToSupplierDetails copies the fields that purchase documents need into an immutable
 * SupplierDetails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using static CALVILIO.POS.Common.Extensions.EnumerableExtensions;
using static CALVILIO.POS.Common.ObjectToCollectionExtensions;

namespace CALVILIO.POS.Domain.Warehouse
{
    public class Supplier : LogicalDeletionEntity<Supplier>, IAssignableToPosGroups
    {
        private Address address;
        private string businessName;
        private string cif;
        private string fiscalName;
        private string web;
        private string email;
        private string telephone;
        private string accountCode;
        private string notes;
        private bool applySurcharge;
        private bool showSupplierProductsInPurchaseDocumentOnly;
        private bool warnIfPurchaseDocumentAlreadyExists;
        private readonly ISet<PosGroup> validPosGroups;
        private readonly IList<ContactPerson> contactPersons;
        private bool hidePrices;

        /// <summary>
        /// Starts with empty strings, an empty address, no contacts and no groups, and marks the
        /// supplier as valid for all POS groups.
        /// </summary>
        public Supplier()
        {
            address = new Address();
            validPosGroups = new HashSet<PosGroup>();
            ValidForAllPosGroups = true;
            businessName = String.Empty;
            cif = String.Empty;
            fiscalName = String.Empty;
            email = String.Empty;
            telephone = String.Empty;
            web = String.Empty;
            accountCode = String.Empty;
            notes = String.Empty;
            contactPersons = new List<ContactPerson>();
            hidePrices = false;
        }

        /// <summary>
        /// Chains to the parameterless constructor so the group and contact collections exist. Web,
        /// email and telephone are not checked and may be null.
        /// </summary>
        public Supplier(string cif, string fiscalName, string businessName, string web, string email, string telephone, bool applySurcharge, Address address)
            : this()
        {
            CALVILIO.Common.DBC.Check.Require(businessName != null, "name debe ser != null");
            CALVILIO.Common.DBC.Check.Require(fiscalName != null, "name debe ser != null");
            CALVILIO.Common.DBC.Check.Require(cif != null, "name debe ser != null");
            CALVILIO.Common.DBC.Check.Require(address != null, "La dirección no puede ser nula");

            this.web = web;
            this.address = address;
            this.cif = cif;
            this.fiscalName = fiscalName;
            this.businessName = businessName;
            this.email = email;
            this.telephone = telephone;
            this.applySurcharge = applySurcharge;
            this.showSupplierProductsInPurchaseDocumentOnly = false;
            this.warnIfPurchaseDocumentAlreadyExists = false;
        }

        public string BusinessName
        {
            get { return businessName; }
            set { businessName = value; }
        }

        public string FiscalName
        {
            get { return fiscalName; }
            set { fiscalName = value; }
        }

        public string Cif
        {
            get { return cif; }
            set { cif = value; }
        }

        public string Telephone
        {
            get { return telephone; }
            set { telephone = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public Address Address
        {
            get { return address; }
            set { address = value; }
        }

        public string Web
        {
            get { return web; }
            set { web = value; }
        }

        public bool ApplySurcharge
        {
            get { return applySurcharge; }
            set { applySurcharge = value; }
        }

        public string AccountCode
        {
            get { return accountCode; }
            set { accountCode = value; }
        }

        public string Notes
        {
            get { return notes; }
            set { notes = value; }
        }

        public bool ShowSupplierProductsInPurchaseDocumentOnly
        {
            get { return showSupplierProductsInPurchaseDocumentOnly; }
            set { showSupplierProductsInPurchaseDocumentOnly = value; }
        }

        public bool WarnIfPurchaseDocumentAlreadyExists
        {
            get { return warnIfPurchaseDocumentAlreadyExists; }
            set { warnIfPurchaseDocumentAlreadyExists = value; }
        }

        public bool HidePrices
        {
            get { return hidePrices; }
            set { hidePrices = value; }
        }
        
        /// <summary>
        /// Lists only the groups assigned one by one. ValidForAllPosGroups is a separate flag that
        /// ClearPosGroups and AddPosGroups leave unchanged.
        /// </summary>
        public virtual IEnumerable<PosGroup> ValidPosGroups => validPosGroups.AsEnumerable();

        public virtual void ClearPosGroups()
        {
            validPosGroups.Clear();
        }

        public virtual void AddPosGroups(IEnumerable<PosGroup> groups)
        {
            // The backing store is a HashSet, so a group that is already assigned is kept only
            // once.
            validPosGroups.AddAll(groups.ToList());
        }

        public virtual bool ValidForAllPosGroups { get; set; }

        public ContactPerson[] ContactPersons => contactPersons.ToArray();

        /// <summary>
        /// The check runs first, so a duplicated warehouse throws before the current contacts
        /// change. An incoming contact with a positive Id must already exist here, or Single in the
        /// update step throws. Id 0 marks a new contact, and a contact with a negative Id is
        /// neither updated nor added. Example: current ids 4 and 7 with incoming ids 7 and 0
        /// removes 4, overwrites 7 and appends the new contact.
        /// </summary>
        public virtual void SetContactPersons(ContactPerson[] incomingContacts)
        {
            CheckWarehousesAreAssignedOnlyOneTime(incomingContacts);
            RemoveDeletedContacts(incomingContacts);
            UpdateExitingContacts(incomingContacts.ToArray());
            AddNewContacts(incomingContacts.ToArray());
        }

        private void CheckWarehousesAreAssignedOnlyOneTime(ContactPerson[] incomingContacts)
        {
            // Maps each warehouse id to the contacts that list it. Any warehouse reached more than
            // once, even one listed twice by the same contact, adds a line to the DomainException
            // message.
            var contactsByWarehouse = new Dictionary<int, List<ContactPerson>>();

            foreach (var contact in incomingContacts)
                contact.WarehouseIds.Each(id =>
                {
                    if (contactsByWarehouse.ContainsKey(id)) contactsByWarehouse[id].Add(contact);
                    else contactsByWarehouse.Add(id, new List<ContactPerson>(contact.AsArray()));
                });

            var duplicatedWarehouseIds = contactsByWarehouse.Keys
                                                .Where(key => contactsByWarehouse[key].Count > 1)
                                                .ToArray();

            if (!duplicatedWarehouseIds.Any()) return;

            var errorMessage = new StringBuilder();
            duplicatedWarehouseIds.Each(warehouseId => errorMessage.AppendLine(Localize.Text(Res.Msg.MSG_WAREHOUSE_HAS_MORE_THAN_ONE_CONTACT_PERSON, warehouseId)));

            throw new DomainException(errorMessage.ToString());
        }

        private void RemoveDeletedContacts(ContactPerson[] incomingContacts)
        {
            var newContactIds = incomingContacts.Select(x => x.Id).ToArray();

            // ToArray takes a snapshot of the matches, so contactPersons is not changed while it
            // is being enumerated.
            contactPersons.Where(x => !x.Id.IsIn(newContactIds)).ToArray()
                          .Each(x => contactPersons.Remove(x));
        }

        private void UpdateExitingContacts(ContactPerson[] incomingContacts)
        {
            incomingContacts.Where(x => x.Id > 0).Each(x =>
            {
                var existent = contactPersons.Single(c => c.Id == x.Id);

                // Copies the editable fields onto the tracked instance, so the existing contact
                // object stays in the list rather than the incoming one.
                existent.Name = x.Name;
                existent.Email = x.Email;
                existent.Telephone = x.Telephone;
                existent.Address = x.Address;
                existent.WarehouseIds = x.WarehouseIds;
            });
        }

        private void AddNewContacts(ContactPerson[] incomingContacts)
        {
            incomingContacts.Where(x => x.Id == 0).Each(contactPersons.Add);
        }
        
        /// <summary>
        /// The default contact is the first one with no warehouses assigned.
        /// </summary>
        public Maybe<ContactPerson> DefaultContact => contactPersons.FirstOrDefault(x => x.WarehouseIds.Length == 0);

        public Maybe<ContactPerson> GetContactPersonBy(int warehouseId)
        {
            var contact = contactPersons.FirstOrDefault(x => x.WarehouseIds.Contains(warehouseId));

            // A contact tied to this warehouse wins. Otherwise the default contact is returned, if
            // there is one.
            return contact == null ? DefaultContact : contact;
        }

        public string GetEmailBy(int warehouseId)
        {
            var email = GetContactPersonBy(warehouseId)
                .Convert(x => x.Email)
                .GetValueOr(string.Empty);

            // A missing or empty contact email falls back to the supplier's own email. For
            // example, warehouse 3 whose contact has an empty Email returns this.email.
            return string.IsNullOrEmpty(email) ? this.email : email;
        }

        public SupplierDetails ToSupplierDetails()
        {
            // SupplierDetails requires an id above zero, so a supplier whose Id is 0 fails here.
            return new SupplierDetails(Id, fiscalName, cif, address, applySurcharge, hidePrices);
        }
        
        public override string ToString() => $"Proveedor/{Id}: {FiscalName}";
    }
}
