/*
 * Exports every Customer as a CustomerModel under the Customers element, loading all customers
 * with one unfiltered query and projecting each in memory. Most scalar fields are wrapped as found
 * under their own names. The private helpers decide which references are written as not found: a
 * missing price list, type or parent is reported as absent rather than as a value. Offers and POS
 * group assignments are always written, even when empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Common.Restaurant;
using NHibernate;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class CustomerExporter<TDocument> : MasterDataExporter<TDocument, CustomerModel>
    {
        public CustomerExporter(IModelWriter<TDocument> writer) : base(writer) { }

        protected override string ElementName
        {
            get { return "Customers"; }
        }

        protected override IEnumerable<CustomerModel> GetItemsToExport(ExportMasterDataParamsDTO @params)
        {
            // List materializes the customers now, but the Select below is deferred. The mapping
            // and any navigation into related entities run when the caller enumerates.
            var items = UnitOfWork.CurrentSession.QueryOver<Customer>().List<Customer>();
            // Null strings such as CardNumber, Telephone, Email, ContactPerson and Notes become an
            // empty found string, so no null reaches the model. DocumentIdType Other is written as
            // not found, and any other value as its ToString text.
            return items.Select(customer => new CustomerModel {
                Id = customer.Id,
                FiscalName = customer.FiscalName,
                BusinessName = customer.BusinessName.AsFound("BusinessName"),
                Cif = customer.Cif.AsFound("Cif"),
                CountryCode = customer.CountryCode.ToString().AsFound("CountyCode"),
                DocumentIdType =
                    customer.DocumentIdType == CustomerDocumentIdType.Other
                        ? XOptionalNullable<string>.NotFound("DocumentIdType")
                        : customer.DocumentIdType.ToString().AsFound("DocumentIdType"),
                Street = customer.Address.Street.AsFound("Street"),
                City = customer.Address.City.AsFound("City"),
                Region = customer.Address.Region.AsFound("Region"),
                ZipCode = customer.Address.ZipCode.AsFound("ZipCode"),
                ApplySurcharge = customer.ApplySurcharge.AsFound("ApplySurcharge"),
                AccountCode = customer.AccountCode.AsFound("AccountCode"),
                DiscountRate = customer.DiscountRate.AsFound("DiscountRate"),
                CardNumber = customer.CardNumber == null ? string.Empty.AsFound("CardNumber") : customer.CardNumber.AsFound("CardNumber"),
                RequireIdentificationCard = customer.RequireIdentificationCard.AsFound("RequireIdentificationCard"),
                Telephone = customer.Telephone == null ? string.Empty.AsFound("Telephone") : customer.Telephone.AsFound("Telephone"),
                Email = customer.Email == null ? string.Empty.AsFound("Email") : customer.Email.AsFound("Email"),
                ContactPerson = customer.ContactPerson == null ? string.Empty.AsFound("ContactPerson") : customer.ContactPerson.AsFound("ContactPerson"),
                SendMailing = customer.SendMailing.AsFound("SendMailing"),
                Notes = customer.Notes == null ? string.Empty.AsFound("Notes") : customer.Notes.AsFound("Notes"),
                ShowNotes = customer.ShowNotes.AsFound("ShowNotes"),
                PriceListId = GetPriceListId(customer),
                TypeId = GetTypeId(customer),
                Offers = GetOffers(customer),
                DeletionDate = customer.DeletionDate.AsOptional("DeletionDate"),
                PosGroups = GetAssignedPosGroups(customer),
                ParentCustomerId = GetParentCustomerId(customer),
            });
        }

        /// <summary>
        /// Always found: it holds ValidForAll plus the ids of the explicitly valid groups, which is
        /// an empty array when there are none.
        /// </summary>
        private XOptional<AssignedPosGroupsModel> GetAssignedPosGroups(Customer customer)
        {
            return new AssignedPosGroupsModel {
                ValidForAll = customer.ValidForAllPosGroups,
                ValidPosGroups = customer.ValidPosGroups.Select(x => new AssignedPosGroup {
                    PosGroupId = x.Id,
                }).ToArray()
            }.AsFound("PosGroups");
        }

        private static XOptionalNullable<int> GetPriceListId(Customer customer)
        {
            // A price list whose Id is zero or negative counts as none, so a PriceList with Id 0
            // is exported as not found just like a null one.
            if (customer.PriceList == null || customer.PriceList.Id <= 0) {
                return XOptionalNullable<int>.NotFound("PriceList");
            }

            return customer.PriceList.Id.AsFound("PriceListId");
        }

        private static XOptionalNullable<int> GetParentCustomerId(Customer customer)
        {
            if (customer.ParentCustomer != null) {
                return customer.ParentCustomer.Id.AsFound("ParentFamilyId");
            }
            return XOptionalNullable<int>.NotFound("ParentCustomerId");
        }

        private static XOptionalNullable<int> GetTypeId(Customer customer)
        {
            // Customers whose Type equals the CustomerType.Null object have no type to export.
            if (Equals(customer.Type, CustomerType.Null)) {
                return XOptionalNullable<int>.NotFound("TypeId");
            }
            return customer.Type.Id.AsFound("TypeId");
        }

        private static XOptional<CustomerOfferModel[]> GetOffers(Customer customer)
        {
            // Each offer link contributes the offer's id and its per-business-day application
            // limit. ToArray makes the found value a fixed array, empty when the customer has no
            // offers.
            var result = customer.Offers.Select(customerOffer => new CustomerOfferModel {
                Id = customerOffer.Offer.Id,
                MaxApplicationsPerBusinessDay = customerOffer.MaxApplicationsPerBusinessDay.AsFound("MaxApplicationsPerBusinessDay"),
            });
            return result.ToArray().AsFound("Offers");
        }
    }
}
