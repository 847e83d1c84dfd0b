/*
 * Imports customer records from an integration document into the point-of-sale database, creating
 * a customer with the incoming id when none exists and then overlaying only the fields the
 * document supplies. Each item goes through SaveItem, which checks codes, identity documents,
 * offers, POS groups, price list and customer type against GlobalData or the session, then flushes
 * and evicts the entity. Parent links are resolved afterwards in AfterSaveItems, because a parent
 * may appear later in the same document. Any invalid reference or identity document raises an
 * ArgumentException carrying a localized message.
 */
namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CALVILIO.Common.Extensions;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Common.Documents;
    using CALVILIO.POS.Common.Localization;
    using static CALVILIO.POS.Common.Localization.Res;
    using CALVILIO.POS.Common.Restaurant;
    using CALVILIO.POS.Domain.Offers;
    using CALVILIO.POS.Domain.Restaurant;
    using CALVILIO.POS.Domain.Services;
    using CALVILIO.POS.Infrastructure.Configuration;
    using CALVILIO.POS.Infrastructure.System;
    using CALVILIO.POS.Server.Extensions;
    using CALVILIO.Stack.Persistence;
    using log4net;
    using NHibernate;
    using NHibernate.Linq;

    /// <summary>
    /// Maps CustomerModel items onto Customer entities. The country-code converter and address
    /// location cache are held for validation and address resolution.
    /// </summary>
    public class CustomerImporter<TDocument> : Importer<TDocument, CustomerModel>
    {
        private readonly ICountryNameConverter countryNameConverter;
        private readonly IAddressLocationCache addressLocationCache;

        public CustomerImporter(ILog logger, IDocumentValidator<TDocument> validator, IModelReader<TDocument> reader, IObjectPersister<ServerSettings> settingsStore, ICountryNameConverter countryNameConverter, IAddressLocationCache addressLocationCache)
            : base(logger, validator, reader, settingsStore)
        {
            this.countryNameConverter = countryNameConverter;
            this.addressLocationCache = addressLocationCache;
        }

        protected override string ElementName => "Customers";

        /// <summary>
        /// Applies one model to its customer inside the current session. CountryCode and
        /// DocumentIdType are set before Cif so the identity-document check sees the incoming
        /// values rather than the stored ones.
        /// </summary>
        protected override void SaveItem(CustomerModel model, GlobalData global)
        {
            var customer = UnitOfWork.CurrentSession.Get<Customer>(model.Id);
            // A missing customer is inserted first with the model's id, its fiscal name, its CIF
            // (or an empty one) and an all-empty address. The remaining assignments below then
            // work the same way for new and existing customers.
            if (customer is null)
            {
                string cif = model.Cif.IsPresent ? model.Cif.Value : string.Empty;
                customer = new Customer(model.FiscalName, cif, new Address(string.Empty, string.Empty, string.Empty, string.Empty)).SetIdFromIntegrationServices(model.Id);

                UpdateDeletionDate(customer, model.DeletionDate);
                // NHibernate Replicate stores the entity under its given identifier.
                // ReplicationMode.Exception makes it throw if a row with that id already exists.
                UnitOfWork.CurrentSession.Replicate(customer, ReplicationMode.Exception);
            }

            customer.FiscalName = model.FiscalName;
            model.CountryCode.IfPresent((countryCode) =>
            {
                if (!this.countryNameConverter.IsValidCode(countryCode))
                {
                    throw new ArgumentException(Localize.Text(Msg.MSG_CUSTOMER_REQUERIES_VALID_CUSTOMER_CODE, customer.Id));
                }

                customer.CountryCode = countryCode.ToUpper();
            });
            model.DocumentIdType.IfPresent((type) =>
            {
                if (!Enum.TryParse(type, true, out CustomerDocumentIdType documentType))
                {
                    throw new ArgumentException(Localize.Text(Msg.MSG_CUSTOMER_REQUERIES_VALID_SPANISH_DOCUMENT_TYPE, customer.Id));
                }

                customer.DocumentIdType = documentType;
            });

            // The document number is only checked for the default country, and not for type Other.
            // DNI, CIF and NIE each use their own validator, so a foreign customer or an Other
            // type accepts any text.
            model.Cif.IfPresent((cif) =>
            {
                customer.Cif = cif;

                if (!customer.CountryCode.Equals(Customer.DEFAULT_COUNTRY_CODE, StringComparison.InvariantCultureIgnoreCase)
                    || customer.DocumentIdType == CustomerDocumentIdType.Other)
                {
                    return;
                }

                if (customer.DocumentIdType == CustomerDocumentIdType.DNI && !SpanishIdValidator.IsValidDNI(customer.Cif))
                {
                    throw new ArgumentException(Localize.Text(Msg.MSG_CUSTOMER_REQUERIES_VALID_SPANISH_DOCUMENT_ID, cif, customer.Id, customer.DocumentIdType.GetDescription()));
                }

                if (customer.DocumentIdType == CustomerDocumentIdType.CIF && !SpanishIdValidator.IsValidCIF(customer.Cif))
                {
                    throw new ArgumentException(Localize.Text(Msg.MSG_CUSTOMER_REQUERIES_VALID_SPANISH_DOCUMENT_ID, cif, customer.Id, customer.DocumentIdType.GetDescription()));
                }

                if (customer.DocumentIdType == CustomerDocumentIdType.NIE && !SpanishIdValidator.IsValidNIE(customer.Cif))
                {
                    throw new ArgumentException(Localize.Text(Msg.MSG_CUSTOMER_REQUERIES_VALID_SPANISH_DOCUMENT_ID, cif, customer.Id, customer.DocumentIdType.GetDescription()));
                }
            });
            model.BusinessName.IfPresent((name) => customer.BusinessName = name);
            model.CardNumber.IfPresent((card) => customer.CardNumber = card);
            // The card-number test looks only at this model, not at the number already stored.
            // RequireIdentificationCard=true without a non-empty CardNumber in the same item
            // throws, even if the customer already has a card.
            model.RequireIdentificationCard.IfPresent(requireCard =>
            {
                bool cardNumberIsPresent = model.CardNumber.IsPresent && !String.IsNullOrEmpty(model.CardNumber.Value);
                if (!cardNumberIsPresent && requireCard)
                {
                    throw new ArgumentException(Localize.Text(Msg.MSG_CUSTOMER_REQUERIS_CARD_NUMBER_VALID, customer.Id));
                }

                customer.RequireIdentificationCard = requireCard;
            });
            model.DiscountRate.IfPresent((discountRate) => { customer.DiscountRate = discountRate; });
            model.ApplySurcharge.IfPresent((applySurcharge) => customer.ApplySurcharge = applySurcharge);
            model.Offers.IfPresent(offers => UpdateCustomerOffers(global, offers, customer));
            model.DiscountRate.IfPresent((discountRate) => { customer.DiscountRate = discountRate; });
            model.Telephone.IfPresent((phone) => { customer.Telephone = phone; });
            model.Email.IfPresent((email) => { customer.Email = email; });
            model.ContactPerson.IfPresent((contact) => { customer.ContactPerson = contact; });
            model.SendMailing.IfPresent((sendMailing) => { customer.SendMailing = sendMailing; });
            model.Notes.IfPresent((notes) => { customer.Notes = notes; });
            model.ShowNotes.IfPresent((showNotes) => { customer.ShowNotes = showNotes; });
            model.AccountCode.IfPresent((accountCode) => { customer.AccountCode = accountCode; });

            model.PosGroups.IfPresent(posGroups => this.UpdatePosGroups(global, posGroups, customer));

            UpdateDeletionDate(customer, model.DeletionDate);

            SetAddress(customer, model);
            SetPriceList(model.PriceListId, customer);
            SetCustomerType(global, model.TypeId, customer);

            // Flushing writes the changes now, so a database error surfaces for this item.
            // Evicting then detaches the instance, and later changes to it are no longer tracked.
            UnitOfWork.CurrentSession.Flush();
            customer.Changed();
            UnitOfWork.CurrentSession.Evict(customer);
        }

        /// <summary>
        /// Runs after every item has been saved, so each parent reference can point to any customer
        /// in the database.
        /// </summary>
        protected override ImportResult AfterSaveItems(IEnumerable<CustomerModel> items, GlobalData global)
        {
            return UpdateParentCustomers(items);
        }

        /// <summary>
        /// Replaces the customer's POS group assignment. The list is cleared first, then every
        /// requested id must exist in GlobalData.PosGroups or the first unknown id is reported.
        /// </summary>
        private void UpdatePosGroups(GlobalData globalData, AssignedPosGroupsModel posGroups, Customer customer)
        {
            customer.ValidForAllPosGroups = posGroups.ValidForAll;
            customer.ClearPosGroups();

            var invalidPosGroup = posGroups.ValidPosGroups.FirstOrDefault(cpg => globalData.PosGroups.All(gpg => gpg.Id != cpg.PosGroupId));
            if (invalidPosGroup != null)
            {
                throw new ArgumentException(Localize.Text(Msg.MSG_CUSTOMER_POS_GROUP_IS_NOT_VALID, invalidPosGroup.PosGroupId, customer.FiscalName));
            }

            // Single expects exactly one global group per id; the check above guarantees at least
            // one.
            customer.AddPosGroups(posGroups.ValidPosGroups.Select(cpg => globalData.PosGroups.Single(gpg => gpg.Id == cpg.PosGroupId)));
        }

        /// <summary>
        /// Builds the whole offer list before calling SetOffers, so an unknown offer id throws
        /// before the customer's offers change. A MaxApplicationsPerBusinessDay that is absent or
        /// explicitly null becomes a null limit.
        /// </summary>
        private static void UpdateCustomerOffers(GlobalData global, IEnumerable<CustomerOfferModel> customerOffers, Customer customer)
        {
            var offers = new List<CustomerOffer>();

            customerOffers.ToList().ForEach(customerOffer =>
            {
                Offer offer = global.Offers.FirstOrDefault(x => x.Id == customerOffer.Id);
                if (offer is null)
                {
                    throw new ArgumentException(Localize.Text(Msg.MSG_CUSTOMER_OFFER_IS_NOT_VALID, customerOffer.Id, customer.FiscalName));
                }

                int? maxApplicationsPerBusinessDays = customerOffer.MaxApplicationsPerBusinessDay.IsPresent && customerOffer.MaxApplicationsPerBusinessDay.HasValue ?
                    customerOffer.MaxApplicationsPerBusinessDay.Value : default(int?);
                offers.Add(new CustomerOffer(offer, maxApplicationsPerBusinessDays));
            });

            customer.SetOffers(offers);
        }

        /// <summary>
        /// Each address part keeps its current value unless the model supplies it. For example, a
        /// model with only City set keeps the old street, region and zip code. Delivery addresses
        /// are passed back unchanged.
        /// </summary>
        private void SetAddress(Customer customer, CustomerModel model)
        {
            string street = model.Street.IsPresent ? model.Street.Value : customer.Address.Street;
            string city = model.City.IsPresent ? model.City.Value : customer.Address.City;
            string region = model.Region.IsPresent ? model.Region.Value : customer.Address.Region;
            string zipCode = model.ZipCode.IsPresent ? model.ZipCode.Value : customer.Address.ZipCode;

            customer.SetAddresses(addressLocationCache, new Address(street, city, region, zipCode), customer.DeliveryAddresses.ToArray());
        }

        /// <summary>
        /// The price list id has three states. Absent leaves the customer's price list as it is,
        /// present-but-null clears it, and a value must match a PriceList row or the import throws.
        /// </summary>
        private static void SetPriceList(XOptionalNullable<int> priceListId, Customer customer)
        {
            if (!priceListId.IsPresent)
            {
                return;
            }

            if (!priceListId.HasValue)
            {
                customer.PriceList = null;
                return;
            }

            PriceList priceList = UnitOfWork.CurrentSession.Get<PriceList>(priceListId.Value);
            if (priceList is null)
            {
                throw new ArgumentException(Localize.Text(Msg.MSG_INVALID_PRICE_LIST_ID_FOR_CUSTOMER, priceListId, customer.Id, customer.FiscalName));
            }

            customer.PriceList = priceList;
        }

        /// <summary>
        /// Uses the same three-state rule as SetPriceList, but looks the type up in
        /// GlobalData.CustomerTypes rather than in the session.
        /// </summary>
        private static void SetCustomerType(GlobalData globalData, XOptionalNullable<int> customerTypeId, Customer customer)
        {
            if (!customerTypeId.IsPresent)
            {
                return;
            }

            if (!customerTypeId.HasValue)
            {
                customer.Type = null;
                return;
            }

            var customerType = globalData.CustomerTypes.FirstOrDefault(x => x.Id == customerTypeId.Value);
            if (customerType is null)
            {
                throw new ArgumentException(Localize.Text(Msg.MSG_INVALID_CUSTOMER_TYPE_ID_FOR_CUSTOMER, customerTypeId.Value, customer.Id, customer.FiscalName));
            }

            customer.Type = customerType;
        }

        protected override string FormatErrorMessage(CustomerModel item)
        {
            return Localize.Text(Msg.MSG_ERROR_WHILE_IMPORTING_CUSTOMER, item.Id, item.FiscalName);
        }

        /// <summary>
        /// The sort key is the deletion date, or DateTime.MaxValue when the date is absent or null.
        /// Items without a deletion date therefore get the greatest key.
        /// </summary>
        protected override Func<CustomerModel, object> SortExpression =>
            x => x.DeletionDate.IsPresent && x.DeletionDate.HasValue ? x.DeletionDate.Value : DateTime.MaxValue;

        /// <summary>
        /// Loads every customer from the database once and resolves each model's ParentCustomerId
        /// against that list. The first failure is logged and returned, which stops any further
        /// items from being processed.
        /// </summary>
        private ImportResult UpdateParentCustomers(IEnumerable<CustomerModel> customers)
        {
            IList<Customer> customersToSpecifyAParent = UnitOfWork.CurrentSession.QueryOver<Customer>().List();
            foreach (var customer in customers)
            {
                try
                {
                    Customer childCustomer = customersToSpecifyAParent.SingleOrDefault(x => x.Id == customer.Id);
                    CALVILIO.Common.DBC.Check.Assert(childCustomer is not null, "Al asignar familias padre ya deberían estar guardadas todas las familias en la base de datos");

                    // An absent ParentCustomerId leaves the link untouched, while an explicit null
                    // removes the existing parent.
                    if (!customer.ParentCustomerId.IsPresent)
                    {
                        continue;
                    }

                    if (!customer.ParentCustomerId.HasValue)
                    {
                        childCustomer.ParentCustomer = null;
                        continue;
                    }

                    Customer parentCustomer = customersToSpecifyAParent.SingleOrDefault(x => x.Id == customer.ParentCustomerId.Value);
                    if (parentCustomer is null)
                    {
                        throw new ArgumentException(Localize.Text(Msg.MSG_INVALID_PARENT_CUSTOMER_ID, customer.Id, customer.FiscalName, customer.ParentCustomerId.Value));
                    }

                    childCustomer.ParentCustomer = parentCustomer;
                }
                catch (Exception e)
                {
                    string message = Localize.Text(Msg.MSG_ERROR_WHILE_IMPORTING_CUSTOMER, customer.Id, customer.FiscalName);

                    logger.Error(message, e);
                    return ImportResult.Failure(message, e);
                }
            }

            // Limits the hierarchy to a single level across all stored customers, not just the
            // imported ones. For example, with A as parent of B and B as parent of C, B both has a
            // parent and is a parent, so the result is a failure.
            foreach (Customer customer in customersToSpecifyAParent)
            {
                if (customer.ParentCustomer is not null && customersToSpecifyAParent.Any(x => x.ParentCustomer is not null && x.ParentCustomer.Equals(customer)))
                {
                    return ImportResult.Failure(Localize.Text(Msg.MSG_CANNOT_SET_AS_PARENT_CUSTOMER_BECAUSE_IT_HAS_CHILDREN, customer.Id, customer.FiscalName));
                }
            }

            return ImportResult.Valid();
        }
    }
}
